/*
 * Reacts to an invalid license. It shows the offer dialog modally, then checks the license again
 * and stores the pro flag and feature set in shared static state. It refreshes the license status
 * on the form's thread, and tints the form when the check never reached the server for an auto-set
 * user.
 */
using System;
using System.Drawing;
using System.Net.Http;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;
using Button = System.Windows.Forms.Button;
using Cursors = System.Windows.Forms.Cursors;
using Timer = System.Windows.Forms.Timer;
using SeldeTro.BusinessLogic;
using SeldeTro.UtilityFolder.SeldeTro;
using Point = System.Drawing.Point;
using System.Timers;
using Microsoft.Win32;
using Newtonsoft.Json;
using StackExchange.Redis;
using DataTable = System.Data.DataTable;
using KaizenLicenseUtility;
using KaizenModel;

namespace SeldeTro
{
    public partial class Main : Form
    {
         async void MyLicenseIsNotValid()
        {
            
                    new ucOffer().ShowDialog(this);
                    // Runs only after the modal offer dialog closes.
                    string response = await LicUtilityCl.CheckLicense(LicUtilityCl.azFnLicCheckV2);

                    // Any reply other than exactly the Valid text clears the pro flag.
                    staticClassApplication.isUserPro = response == MagicString.Valid.ToString();
                    staticClassApplication.CurrentFeatures = LicenseFeatures.GetFeatures(LicUtilityCl.ProductName, LicUtilityCl.LicenseTypeFromServer, LicUtilityCl.LicenseValidUptoFromServer);

                    // Invoke runs the status refresh on the form's thread, after the pro flag and
                    // features have been updated.
                    this.Invoke(() =>
                    {
                        CheckLicenseStatus();
                    });


                    if (LicUtilityCl.LastCheckReachedServer == false)
                    {
                        
                        if (staticClassApplication.IsActiveUserAutoSet)
                        {
                            this.BackColor = Color.Salmon;
                        }
                    }
                
            
        }
    }
    
}
