using System;
using System.Collections.Generic;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    /// <summary>The to-do as the screen holds it: the record, the names and audit text shown with it, and the messages.</summary>
    public class UID02173AE
    {
        public string TODO_NAME01 = "";
        public string TODO_CODE = "";
        public string PRIT_CODE = "";
        public string TODO_STATUS = "";
        public string LOGON_ID = "";
        public string USER_NAME01 = "";
        /// <summary>
        /// Unset dates stay DateTime.MinValue, which XConvert.ToDateTimeString shows as "".
        /// </summary>
        public DateTime TRGT_START;
        public DateTime TRGT_FINAL;
        public DateTime START_DATE;
        public DateTime FINAL_DATE;
        public string TODO_CLASS = "";
        public string TODO_TAG = "";
        public string TODO_RMKS = "";
        public string UZADD_DATE = "";
        public string UZADD_USER = "";
        public string UZCHG_DATE = "";
        public string UZCHG_USER = "";
        public string USECURITY_CODE1 = "";
        public string USECURITY_CODE2 = "";
        public string USECURITY_CODE3 = "";
        public string USECURITY_CODE4 = "";
        public string USECURITY_CODE5 = "";
        public string USECURITY_CODE6 = "";
        public int USECURITY_RIGHT;
        public string ATVT_CODE = "";
        public string DATA_STATUS_CODE = "";
        public string P_DATA = "";
        public Wxf Wxf;
        public List<LogisticException> Exceptions = new List<LogisticException>();

        /// <summary>The record's key as the searches and the grid write it.</summary>
        public string PK_DATA
        {
            get { return TODO_CODE == "" ? "" : ZZGeneral.Base64Encoder("TODO_CODE=" + TODO_CODE); }
        }
    }
}
