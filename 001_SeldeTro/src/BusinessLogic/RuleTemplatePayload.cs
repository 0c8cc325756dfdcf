/*
 * A serialisable rule template: format version (2 by default), source user name, chosen sections,
 * settings, organisation rules and allowed categories.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Text.Json;
using Newtonsoft.Json;

namespace SeldeTro.BusinessLogic
{
    public class RuleTemplatePayload
    {
        public int formatVersion { get; set; } = 2;

        public string sourceUserName { get; set; } = "";

        public List<string> sections { get; set; } = new List<string>();

        /// <summary>
        /// Has no default, so it stays null unless set.
        /// </summary>
        public RuleTemplateSettingsDto settings { get; set; }

        public OrgPolicy.OrgUserRulesDto rules { get; set; } = new OrgPolicy.OrgUserRulesDto();

        public string categoryAllowed { get; set; } = "";
    }
}
