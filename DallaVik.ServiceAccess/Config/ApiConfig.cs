/*
 * Holds the service endpoints, client credentials, an HttpClient and a cookie string for the
 * clients. Each endpoint property returns the value that was set or, when that value is null or
 * empty, a built-in default, so assigning an empty string brings the default back.
 */
using System.Net.Http;

namespace DallaVik.ServiceAccess.Config
{
    public class ApiConfig
    {
        private string _root;
        private string _websiteRoot;
        private string _tokenRoute;

        /// <summary>
        /// Kept by the linker even though no direct call to it is visible.
        /// </summary>
        [Android.Runtime.Preserve]
        public ApiConfig()
        {

        }

        public string Root
        {
            get
            {
                if (!string.IsNullOrEmpty(_root))
                {
                    return _root;
                }
                return "https://api.service.example/";
            }
            set
            {
                _root = value;
            }
        }

        /*
         * Used for adding in umbraco media endpoint.
         */
        public string WebsiteUrl
        {
            get
            {
                if (!string.IsNullOrEmpty(_websiteRoot))
                {
                    return _websiteRoot;
                }
                return "https://www.service.example/";
            }
            set
            {
                _websiteRoot = value;
            }
        }

        public string TokenRoute
        {
            get
            {
                if (!string.IsNullOrEmpty(_tokenRoute))
                {
                    return _tokenRoute;
                }
                // The default route has no leading slash, unlike the route constants in
                // AccountClient.
                return "umbraco/oauth/token";
            }
            set
            {
                _tokenRoute = value;
            }
        }

        /// <summary>
        /// ClientId and ClientSecret have no setters and return fixed values, which are sent with
        /// every token request.
        /// </summary>
        public string ClientId
        {
            get
            {
                return "Android";
            }
        }

        public string ClientSecret
        {
            get
            {
                return "YOUR_CLIENT_SECRET";
            }
        }

        public HttpClient HttpClient { get; set; }

        public string Cookie { get; set; }
    }
}
