/*
 * Builds a site access request from the form, choosing whole domain or a specific URL and a
 * one-day or lasting scope, then hands it to SendAsync.
 */
using System;
using System.Threading.Tasks;
using SeldeTro.BusinessLogic.AccessRequests;
using SeldeTro.Utility;

namespace SeldeTro
{
 public partial class frmAccessRequest
 {
  private async Task SendSiteAsync()
  {
   if (_busy)
    return;

   string site = (_txtSite.Text ?? string.Empty).Trim();
   if (site.Length == 0)
    return;

   // Whole domain unless the second scope segment is both enabled and selected.
   bool wholeDomain = !_segScope.IsItemEnabled(1) || _segScope.SelectedIndex != 1;

   string target = wholeDomain ? site : _prefillUrl ?? site;
   // A prefilled URL is dropped when its domain no longer matches the typed site.
   if (!string.IsNullOrEmpty(_prefillUrl)
       && !string.Equals(UtilityCl.ExtractDomainInfo(_prefillUrl, true), UtilityCl.ExtractDomainInfo(site, true), StringComparison.OrdinalIgnoreCase))
   {
    target = site;
   }


   AccessRequestScope scope;
   // Any index other than 1 falls back to Today.
   if (_segWhenSite.SelectedIndex == 1)
    scope = AccessRequestScope.Always;
   else
    scope = AccessRequestScope.Today;

   await SendAsync(AccessRequestType.Site, scope, target, wholeDomain, string.Empty, string.Empty, _txtReasonSite.Text, _btnSendSite);
  }
 }
}
