using System.Drawing;

namespace SeldeTro.Properties
{
    /// <summary>
    /// The program's resources. The art is not part of these sources: every image is a blank
    /// placeholder, a new one on each read (as a generated resource class returns).
    /// </summary>
    public static class Resources
    {
        /// <summary>Product title, also the key L.Get looks it up by.</summary>
        public static string EFDATAPROVIDER => "BrimeRex";
        /// <summary>Name the report's chart attachment is sent under.</summary>
        public static string CHARTNAME => "Chart.png";

        public static Bitmap Application => Blank();
        public static Bitmap ApplicationInactive => Blank();
        public static Bitmap Broke_Rule => Blank();
        public static Bitmap Domain => Blank();
        public static Bitmap DomainInactive => Blank();
        public static Bitmap EmployeeMode => Blank();
        public static Bitmap Exit => Blank();
        public static Bitmap FirstTimeActive => Blank();
        public static Bitmap LastTimeActive => Blank();
        public static Bitmap Locked => Blank();
        public static Bitmap Profile => Blank();
        public static Bitmap ProfileInactive => Blank();
        public static Bitmap ProtectLogo1 => Blank();
        public static Bitmap RedCross => Blank();
        public static Bitmap Refresh => Blank();
        public static Bitmap RestrictionActive => Blank();
        public static Bitmap RestrictionInactive => Blank();
        public static Bitmap Rule2 => Blank();
        public static Bitmap RulesbrokenActive => Blank();
        public static Bitmap RulesbrokenInactive => Blank();
        public static Bitmap Screenshot => Blank();
        public static Bitmap ScreenshotInactive => Blank();
        public static Bitmap Time_Limit_Day => Blank();
        public static Bitmap USER => Blank();
        public static Bitmap UsageInactive => Blank();
        public static Bitmap User => Blank();
        public static Bitmap Web => Blank();
        public static Bitmap WebsiteInactive => Blank();
        public static Bitmap ZenMode => Blank();
        public static Bitmap active => Blank();
        public static Bitmap audiovideo => Blank();
        public static Bitmap boy => Blank();
        public static Bitmap btnWindowsLive_Background_1 => Blank();
        public static Bitmap cyber_security_technology_concept_shield_with_keyhole_icon_personal_data => Blank();
        public static Bitmap defaultIcon => Blank();
        public static Bitmap deleteUser1 => Blank();
        public static Bitmap facebook => Blank();
        public static Bitmap greenTick => Blank();
        public static Bitmap icon_search_32 => Blank();
        public static Bitmap imgGallaRo => Blank();
        public static Bitmap imgLogo => Blank();
        public static Bitmap instagram => Blank();
        public static Bitmap jiohotstar => Blank();
        public static Bitmap kid => Blank();
        public static Bitmap linkedin => Blank();
        public static Bitmap loading => Blank();
        public static Bitmap netflix => Blank();
        public static Bitmap pause_button_icon_vector_image_can_be_used_instrument => Blank();
        public static Bitmap pintrest => Blank();
        public static Bitmap proActive => Blank();
        public static Bitmap proInactive => Blank();
        public static Bitmap pureidle => Blank();
        public static Bitmap reddit => Blank();
        public static Bitmap roblox => Blank();
        public static Bitmap search => Blank();
        public static Bitmap snapchat => Blank();
        public static Bitmap telegram => Blank();
        public static Bitmap tiktok => Blank();
        public static Bitmap twitch => Blank();
        public static Bitmap twitter => Blank();
        public static Bitmap user_logo => Blank();
        public static Bitmap whatsapp => Blank();
        public static Bitmap x => Blank();
        public static Bitmap youtube => Blank();

        private static Bitmap Blank() => new Bitmap(32, 32);
    }
}
