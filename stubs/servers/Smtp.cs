// Stand-in for the mail server the app's System.Net.Mail.SmtpClient sends report mails to: a small SMTP receiver on
// 127.0.0.1:2525 (EHLO/HELO, AUTH LOGIN/PLAIN accepted, MAIL, RCPT, DATA, RSET, NOOP, QUIT; no STARTTLS) that writes
// each message as an .eml file to $SMTP_STUB_DIR (default /tmp/smtp-stub). The web stand-in's mail functions write there too.
using System.Net;
using System.Net.Sockets;
using System.Text;

static class Smtp
{
    public static readonly string Dir = Environment.GetEnvironmentVariable("SMTP_STUB_DIR") is { Length: > 0 } d ? d : Path.Combine(Path.GetTempPath(), "smtp-stub");

    public static void Save(string message)
    {
        Directory.CreateDirectory(Dir);
        File.WriteAllText(Path.Combine(Dir, $"{DateTime.UtcNow:yyyyMMdd-HHmmss-fff}-{Guid.NewGuid():N}.eml"), message, Encoding.Latin1);
    }

    public static async Task RunAsync(int port)
    {
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        while (true) _ = ServeAsync(await listener.AcceptTcpClientAsync());
    }

    static async Task ServeAsync(TcpClient client)
    {
        using var _ = client;
        var stream = client.GetStream();
        var reader = new StreamReader(stream, Encoding.Latin1);
        var writer = new StreamWriter(stream, Encoding.Latin1) { AutoFlush = true, NewLine = "\r\n" };
        try
        {
            await writer.WriteLineAsync("220 127.0.0.1 SMTP stand-in ready");
            string? line;
            while ((line = await reader.ReadLineAsync()) != null)
            {
                var parts = line.Split(' ', 3);
                switch (parts[0].ToUpperInvariant())
                {
                    case "EHLO": await writer.WriteAsync("250-127.0.0.1\r\n250-AUTH LOGIN PLAIN\r\n250 8BITMIME\r\n"); break;
                    case "AUTH":
                        // PLAIN may carry its credentials on the line; LOGIN asks for user and password (any are accepted).
                        int asks = parts[1].ToUpperInvariant() == "LOGIN" ? (parts.Length > 2 ? 1 : 2) : (parts.Length > 2 ? 0 : 1);
                        for (int i = 0; i < asks; i++) { await writer.WriteLineAsync("334 "); await reader.ReadLineAsync(); }
                        await writer.WriteLineAsync("235 2.7.0 Authentication successful");
                        break;
                    case "DATA":
                        await writer.WriteLineAsync("354 End data with <CR><LF>.<CR><LF>");
                        var data = new StringBuilder();
                        while ((line = await reader.ReadLineAsync()) != null && line != ".") data.Append(line.StartsWith('.') ? line[1..] : line).Append("\r\n");
                        Save(data.ToString());
                        await writer.WriteLineAsync("250 2.0.0 Ok: queued");
                        break;
                    case "QUIT": await writer.WriteLineAsync("221 2.0.0 Bye"); return;
                    case "HELO": case "MAIL": case "RCPT": case "RSET": case "NOOP": await writer.WriteLineAsync("250 2.0.0 Ok"); break;
                    default: await writer.WriteLineAsync("502 5.5.2 Command not recognized"); break;
                }
            }
        }
        catch (IOException) { }
    }
}
