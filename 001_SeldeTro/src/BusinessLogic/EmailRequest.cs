using System.Net.Mail;

namespace SeldeTro.BusinessLogic
{
    /// <summary>
    /// Datos necesarios para construir y enviar un correo electrónico mediante SMTP.
    /// </summary>
    public class EmailRequest
    {
        /// <summary>
        /// El correo electrónico completo del destinatario (ej. "usuario@dominio.com").
        /// </summary>
        public string Receiptant { get; set; }

        /// <summary>
        /// El nombre del destinatario para mostrar en la plantilla del correo.
        /// </summary>
        public string ReceipantName { get; set; }

        /// <summary>
        /// La contraseña generada que se incluirá en el correo.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// La dirección del servidor SMTP (ej. "smtp.gmail.com").
        /// </summary>
        public string SMTPServer { get; set; }

        /// <summary>
        /// El puerto del servidor SMTP (ej. 587 para TLS, 465 para SSL).
        /// </summary>
        public string SMTPPort { get; set; }

        /// <summary>
        /// El nombre de usuario (a menudo la misma dirección de correo) para la autenticación con el servidor SMTP.
        /// </summary>
        public string SMTPUsername { get; set; }

        /// <summary>
        /// La contraseña de aplicación o de acceso para la autenticación con el servidor SMTP.
        /// </summary>
        public string SMTPPassword { get; set; }
        // Members the program reads and writes on this table.
        public string FromEmail { get; set; }
        public string ToEmail { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string AttachmentBase64 { get; set; }
    }
}
