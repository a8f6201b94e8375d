// Stand-in for Ixlelin.Framework.Business and Ixlelin.Framework.Util, which cannot be had here:
// only the members that the screen calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using Dot.StreamObject;

namespace Ixlelin.Framework.Business
{
    /// <summary>What every business class shares: the live block, the database context and the logon id.</summary>
    public class BLogic
    {
        public string ZZLiveBlock = "";
        public StreamContext Trans;
        public string ZZLOGON_ID = "";
    }

    /// <summary>One message for the user: the field, the message code and the data it names.</summary>
    public class LogisticException
    {
        public string FIELD_NAME;
        public string ERROR_CODE;
        public string ERROR_DATA;

        public LogisticException(string FIELD_NAME, string ERROR_CODE, string ERROR_DATA)
        {
            this.FIELD_NAME = FIELD_NAME;
            this.ERROR_CODE = ERROR_CODE;
            this.ERROR_DATA = ERROR_DATA;
        }
    }

    public class XEventArgs
    {
        public int Top;
        public string UDEF_CODE = "";
        public string METHOD_CODE = "";
        public VContexts Data = new VContexts();
    }
}

namespace Ixlelin.Framework.Util
{
    using Ixlelin.Framework.Business;

    public class Util
    {
        public static bool IsNullOrEmpty(string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }

    /// <summary>Text to value and back; an empty date is DateTime.MinValue and shows as "".</summary>
    public class XConvert : BLogic
    {
        public string ToString(object value)
        {
            if (value is DateTime)
                return ToDateTimeString((DateTime)value);
            return value == null ? "" : value.ToString();
        }

        public DateTime ToDateTime(string text)
        {
            DateTime value;
            return DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out value) ? value : DateTime.MinValue;
        }

        public string ToDateTimeString(DateTime value)
        {
            return value == DateTime.MinValue ? "" : value.ToString(StreamContext.DATE_FORMAT, CultureInfo.InvariantCulture);
        }
    }
}
