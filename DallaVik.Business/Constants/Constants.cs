namespace DallaVik.Business.Constants
{
    public static class Constants
    {
        /// <summary>
        /// Filled by string.Format with two values, for example 3 and 2 give "module-3-2.mp3".
        /// </summary>
        public static string ModuleNameFormatted = "module-{0}-{1}.mp3";

        /// <summary>
        /// The single placeholder takes a base folder, for example "/files" becomes
        /// "/files/mindfulness/", so the result always ends in a slash.
        /// </summary>
        public static string ModuleDocumentsPath = "{0}/mindfulness/";

        public static int MaxGraphDataPoints = 7;

        public static int ErrorBannerTimeout = 5000;

        public static int InfoBannerTimeout = 30000;

        public static int SuccessScreenTimeout = 2000;

        public static int LowestBirthYear = 1900;

        public static int MinAge = 16;

        public static int QolMeasurementId = -9999;

        public static int HlqMeasurementId = -8888;

        public static string DirectoryFolder = "DallaVik";

        public static string MimeTypeCharSet = "text/html; charset=UTF-8";

        /// <summary>
        /// The page content goes into {0}, and the stylesheet is loaded from the app's bundled
        /// Android assets.
        /// </summary>
        public static string HtmlTemplate = "<head><link rel =\"stylesheet\" type=\"text/css\" href=\"file:///android_asset/dallavik.css\" /></head><body>{0}<body>";

        public static string DallaVikSchemeFormatted = "dallavik://{0}";
       
        public static string DallaVikScheme = "dallavik://";

        public static string LinkJs = "javascript: var elements = document.getElementsByTagName('a'); for (var i = 0, len = elements.length; i < len; i++){ var nodeId = elements[i].dataset.nodeid; if (typeof nodeId !== 'undefined') { elements[i].setAttribute('href','dallavik://' + nodeId); }} ";

        //URL to Appointment guide pdf
        public static string AppointmentPdfGuideRoute = "/images/appointmentguide.pdf";

        public static string AnswersContentTypeArticle = "Article";

        public static string DeepLinkRegisterQueryString = "register";

        public static string DeepLinkLinkQueryString = "link";

        public static string DeepLinkVerifyQueryString= "verify";

        public static string DeepLinkForgottenPasswordQueryString = "forgottenpassword";

        public static double QuestionnaireNotificationDelay = 90;
    }
}
