namespace PasswordExpirationNotifier
{
    ///<summary>
    ///Displays summary Details
    ///</summary>
    public class SummaryDetails
    {

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="SummaryDetails"/> class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SummaryDetails()
        {
        }
        #endregion

        #region Instance Fields
        /// <summary>
        /// User Detail
        /// </summary>
        public PwdNAccExpDetail userDetail;
        /// <summary>
        /// IsNotifed
        /// </summary>
        public bool isNotified;
        /// <summary>
        /// Staus
        /// </summary>
        public string status = string.Empty;
        /// <summary>
        /// Specific Mail ID
        /// </summary>
        public string specificMailId = string.Empty;
        /// <summary>
        /// Policy ID
        /// </summary>
        public string policyID = string.Empty; 

        #endregion
    }

    /// <summary>
    /// Policy Detail class
    /// </summary>
    public class PolicyDetail
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PolicyDetail"/> class.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public PolicyDetail()
        {
        }
        #endregion

        #region Instance Fields
        /// <summary>
        /// Policy ID
        /// </summary>
        public string policyID = string.Empty;
        /// <summary>
        /// Run Time
        /// </summary>
        public string runTime = string.Empty;
        /// <summary>
        /// File Name
        /// </summary>
        public string fileName = string.Empty;
        #endregion
    }
}
