namespace SeldeTro
{
    public class ComboBoxItem
    {
        private int id;
        private string text;
        /// <summary>
        /// Defaults to false, so a new item starts unselected.
        /// </summary>
        private bool selected;
    }
}
