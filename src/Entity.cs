/*
 * Declares two row classes: a to-do record with planned and actual dates, add and change stamps,
 * six security codes and a security right, and a user record that pairs a logon id with a name.
 */
using System;

using Dot.StreamObject;

namespace Ixlelin.Entity
{
    /// <summary>A row of ZNTODOTM, the to-do list.</summary>
    public class ZNTODOTMEntity : EntityObject
    {
        /// <summary>
        /// Every string field starts as "", so a newly built row holds no null text.
        /// </summary>
        public string TODO_CODE = "";
        public string TODO_NAME01 = "";
        public string PRIT_CODE = "";
        public string TODO_STATUS = "";
        public string LOGON_ID = "";
        /// <summary>
        /// DateTime fields that are never set hold DateTime.MinValue, and ZSECURITY_RIGHT holds 0.
        /// </summary>
        public DateTime TRGT_START;
        public DateTime TRGT_FINAL;
        public DateTime START_DATE;
        public DateTime FINAL_DATE;
        public string TODO_CLASS = "";
        public string TODO_TAG = "";
        public string TODO_RMKS = "";
        public DateTime ZADD_DATE;
        public string ZADD_USER = "";
        public DateTime ZCHG_DATE;
        public string ZCHG_USER = "";
        public string ZSECURITY_CODE1 = "";
        public string ZSECURITY_CODE2 = "";
        public string ZSECURITY_CODE3 = "";
        public string ZSECURITY_CODE4 = "";
        public string ZSECURITY_CODE5 = "";
        public string ZSECURITY_CODE6 = "";
        public int ZSECURITY_RIGHT;
    }

    /// <summary>A row of ZNUSERTM, the users.</summary>
    public class ZNUSERTMEntity : EntityObject
    {
        public string LOGON_ID = "";
        public string USER_NAME01 = "";
    }
}
