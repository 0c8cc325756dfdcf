namespace KaizenModel
{
    /// <summary>Store of internet usage; the code only creates it.</summary>
    public interface IInternetRepository
    {
    }

    public class InternetRepository : IInternetRepository
    {
    }

    /// <summary>Store of key strokes; the code only creates it.</summary>
    public interface IKeyStrokeRepository
    {
    }

    public class KeyStrokeRepository : IKeyStrokeRepository
    {
    }
}
