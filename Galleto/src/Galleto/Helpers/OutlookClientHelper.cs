/*
 * Holds one shared OutlookClientHelper and, through it, one IOutlookClient that is created on
 * first use unless a caller assigns another one through the setter.
 */
using Galleto.Outlook.Client.Clients;
using Galleto.Outlook.Client.Interfaces;

namespace Galleto.Helpers
{
    /// <summary>
    /// OutlookClient singleton 
    /// </summary>
    public partial class OutlookClientHelper
    {
        private static object syncRoot = new object();
        /// <summary>
        /// volatile, together with the second null check inside the lock, keeps threads that race
        /// on the first read from creating two instances or seeing a partly built one.
        /// </summary>
        private static volatile OutlookClientHelper instance;
        private IOutlookClient outlookClient;

        /// <summary>
        /// Gets the OutlookClientHelper instance
        /// </summary>
        public static OutlookClientHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new OutlookClientHelper();
                        }
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// Gets or sets the Outlook client
        /// </summary>
        public IOutlookClient OutlookClient
        {
            get
            {
                // Lazy creation: an OutlookClient is built only if nothing has been assigned yet,
                // so a value set beforehand replaces the default one.
                if (this.outlookClient == null)
                {
                    this.outlookClient = new OutlookClient();
                }
                return this.outlookClient;
            }
            set
            {
                this.outlookClient = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookClientHelper"/> class.
        /// </summary>
        public OutlookClientHelper()
        {
        }
    }
}
