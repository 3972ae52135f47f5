/*
 * Declares the data properties of the partial BLLPC_DETAILS model, which AddClientPCusage binds
 * from the request body: PC and login names, OS type and platform, and update audit fields.
 */
using System;

namespace apiSmartLanvetia.Models.BLL
{
    public partial class BLLPC_DETAILS
    {
        #region Property
        public long? RESERVED_1 { get; set; }

        public string UPDATED_BY { get; set; }
        public string PC_LOGIN_NAME { get; set; }
        public string CLIENT_PCNAME { get; set; }
        public string OS_TYPE { get; set; }
        public string OS_PLATFORM { get; set; }
        public Nullable<System.DateTime> UPDATED_DATE { get; set; }
        #endregion
    }
}
