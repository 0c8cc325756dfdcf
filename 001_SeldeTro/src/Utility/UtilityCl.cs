using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using NLog;
using System.Drawing.Imaging;
using System.Windows.Forms;
using UIAutomationClient;
using SeldeTro.BusinessLogic;
using SeldeTro.Dashboard.BlockWebsite;
using SeldeTro.Dashboard.GoPremium;
using System.Security.Cryptography;
using System.Net.Mail;
using NAudio.CoreAudioApi;
using NAudio.Wave;
using System.Windows;
using System.Drawing.Drawing2D;
using System.Linq.Expressions;
using System.Text.Json;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.Window;
using SeldeTro.BusinessLogic.ClassList;

namespace SeldeTro.Utility
{
    public static partial class UtilityCl
    {
    }
    
}
