using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace SeldeTro
{
    /// <summary>
    /// Every property is a string with no default, so unset fields stay null.
    /// </summary>
    public class ApprovalMessage
    {
        /// <summary>
        /// (RF06) El ID de la solicitud.
        /// </summary>
        public string RequestId { get; set; }

        /// <summary>
        /// (RF06) El nombre del recurso o acción que se está solicitando.
        /// </summary>
        public string ResourceName { get; set; }

        /// <summary>
        /// Una descripción detallada de la solicitud.
        /// </summary>
        public string Description { get; set; }
    }
}
