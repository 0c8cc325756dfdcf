using System.Net.Http.Headers;
using System.Net.Http;
using System.Resources;
using static SeldeTro.BusinessLogic.User;
using static System.Formats.Asn1.AsnWriter;
using Syncfusion.WinForms.DataGrid;

namespace SeldeTro
{
}
