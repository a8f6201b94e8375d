// Stand-in for the Ixlelin.Framework services, which cannot be had here: rights, defaults,
// settings, keys and stored queries read from the SQLite tables of db/. Only the members that
// the screen calls.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework
{
    /// <summary>Named text values; a missing name reads as "".</summary>
    public class VContexts : Dictionary<string, string>
    {
        public VContexts()
        {
        }

        public VContexts(DataRow objRow)
        {
            foreach (DataColumn objColumn in objRow.Table.Columns)
                base[objColumn.ColumnName] = Convert.ToString(objRow[objColumn]);
        }

        public new string this[string key]
        {
            get { string value; return TryGetValue(key, out value) ? value : ""; }
            set { base[key] = value; }
        }

        public string getValue(string key) { return this[key]; }

        public int getInteger(string key)
        {
            int value;
            return int.TryParse(this[key], out value) ? value : 0;
        }

        public bool getBoolean(string key) { return IsTrue(this[key]); }

        public static bool IsTrue(string value)
        {
            return Array.IndexOf(new string[] { "YES", "Y", "TRUE", "1" }, value.ToUpperInvariant()) >= 0;
        }

        /// <summary>Every row of a query.</summary>
        public static List<VContexts> All(DataTable objTable)
        {
            List<VContexts> rows = new List<VContexts>();
            foreach (DataRow objRow in objTable.Rows)
                rows.Add(new VContexts(objRow));
            return rows;
        }

        /// <summary>The first row of a query, or no values.</summary>
        public static VContexts First(DataTable objTable)
        {
            return objTable.Rows.Count > 0 ? new VContexts(objTable.Rows[0]) : new VContexts();
        }
    }

    public class ZZDocsPermission : BLogic
    {
        public bool AccessRight(string UID_CODE, string LOGON_ID, string RIGHT_CODE)
        {
            return Trans.Select("SELECT 1 FROM ZZDOCS_RIGHT WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2",
                UID_CODE, LOGON_ID, RIGHT_CODE).Rows.Count > 0;
        }
    }

    /// <summary>Data rights: the logged-on user's security codes for a table narrow what may be read and changed.</summary>
    public class ZZDataPermission : BLogic
    {
        public string TABLE_NAME = "";
        public VContexts ACCESS_AUTH = new VContexts();

        public void DataAccessRight()
        {
            ACCESS_AUTH = VContexts.First(Trans.Select("SELECT SECURITY_CODE1, SECURITY_CODE2, SECURITY_CODE3, SECURITY_CODE4, SECURITY_CODE5, SECURITY_CODE6, SECURITY_RIGHT"
                + " FROM ZZDATA_RIGHT WHERE TABLE_NAME = @p0 AND LOGON_ID = @p1", TABLE_NAME, ZZLOGON_ID));
        }

        /// <summary>Limits a retrieve to the rows that the rules of TABLE_NAME let the user reach.</summary>
        public void AccessCondition(Condition objCondition)
        {
            if (objCondition.EntityType.GetField("ZSECURITY_CODE1") == null)
                return;
            DataAccessRight();
            for (int i = 1; i <= 6; i++)
            {
                string code = ACCESS_AUTH.getValue("SECURITY_CODE" + i);
                if (code != "")
                    objCondition.Equals("ZSECURITY_CODE" + i, code);
            }
        }

        public void UpdateCondition(Condition objCondition) { AccessCondition(objCondition); }

        public void DeleteCondition(Condition objCondition) { AccessCondition(objCondition); }
    }

    public class ZZDefault : BLogic
    {
        public string UID_CODE = "";

        public string getDefault(string COLUMN_NAME, string value)
        {
            if (!Util.Util.IsNullOrEmpty(value))
                return value;
            return VContexts.First(Trans.Select("SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1",
                UID_CODE, COLUMN_NAME)).getValue("DEFAULT_VALUE");
        }

        public DateTime getDefault(string COLUMN_NAME, DateTime value)
        {
            return value != DateTime.MinValue ? value : new XConvert().ToDateTime(getDefault(COLUMN_NAME, ""));
        }
    }

    public class ZZSetting : BLogic
    {
        public bool getBoolean(string SETTING_NAME, string DEFAULT_VALUE)
        {
            DataTable objTable = Trans.Select("SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_NAME = @p0", SETTING_NAME);
            return VContexts.IsTrue(objTable.Rows.Count > 0 ? Convert.ToString(objTable.Rows[0][0]) : DEFAULT_VALUE);
        }
    }

    /// <summary>Hands out the next document number of a prefix from ZZHDKEY.</summary>
    public class ZZHDKeyLib : BLogic
    {
        public string PREFIX_CODE = "";
        public string DT_NO = "";

        public void Process()
        {
            Trans.Execute("UPDATE ZZHDKEY SET LAST_NO = LAST_NO + 1 WHERE PREFIX_CODE = @p0", PREFIX_CODE);
            VContexts objKey = VContexts.First(Trans.Select("SELECT KEY_HEAD, LAST_NO FROM ZZHDKEY WHERE PREFIX_CODE = @p0", PREFIX_CODE));
            DT_NO = objKey.getValue("KEY_HEAD") + objKey.getValue("LAST_NO").PadLeft(12 - objKey.getValue("KEY_HEAD").Length, '0');
        }
    }

    public class AttributeMapping
    {
        public string Name = "";
        public string TableName = "";
        public string ColumnName = "";
    }

    /// <summary>Loads a stored query of ZZUSQL and its columns of ZZUSQL_COLUMN.</summary>
    public class ZZSQLStatement : BLogic
    {
        public string UID_CODE = "";
        public int Restrict;
        public ZZQLite oZZQLite;

        public void Process(string USQL_CODE)
        {
            oZZQLite = new ZZQLite();
            oZZQLite.Trans = Trans;
            oZZQLite.Restrict = Restrict;
            oZZQLite.SQLText = VContexts.First(Trans.Select("SELECT SQL_TEXT FROM ZZUSQL WHERE USQL_CODE = @p0", USQL_CODE)).getValue("SQL_TEXT");
            foreach (DataRow objRow in Trans.Select("SELECT NAME, TABLE_NAME, COLUMN_NAME FROM ZZUSQL_COLUMN WHERE USQL_CODE = @p0 ORDER BY ORDINAL", USQL_CODE).Rows)
            {
                AttributeMapping objAttribute = new AttributeMapping();
                objAttribute.Name = (string)objRow[0];
                objAttribute.TableName = (string)objRow[1];
                objAttribute.ColumnName = (string)objRow[2];
                oZZQLite.AttributeMappings.Add(objAttribute);
            }
        }
    }

    /// <summary>A stored query with filters; Make puts the filter values on Trans for QueryRows.</summary>
    public class ZZQLite : BLogic
    {
        public List<AttributeMapping> AttributeMappings = new List<AttributeMapping>();
        public string SQLStatement = "";
        internal string SQLText = "";
        internal int Restrict;
        private List<string> Clauses = new List<string>();
        private List<object> Values = new List<object>();

        /// <summary>A contains match on a mapped column (its name or TABLE.COLUMN); with ZZLOOKUP_ANY_COLUMN, on any of a ";" list.</summary>
        public void AddXWhereClause(string kind, string column, string value)
        {
            if (Util.Util.IsNullOrEmpty(column))
                return;
            List<string> ors = new List<string>();
            foreach (string name in kind == "ZZLOOKUP_ANY_COLUMN" ? column.Split(';') : new string[] { column })
            {
                AttributeMapping objAttribute = AttributeMappings.Find(a => a.Name == name || a.TableName + "." + a.ColumnName == name);
                if (objAttribute == null)
                    continue;
                ors.Add("\"" + objAttribute.Name + "\" LIKE @p" + Values.Count);
                Values.Add("%" + value + "%");
            }
            if (ors.Count > 0)
                Clauses.Add("(" + string.Join(" OR ", ors) + ")");
        }

        public void Make()
        {
            SQLStatement = "SELECT * FROM (" + SQLText + ")";
            if (Clauses.Count > 0)
                SQLStatement += " WHERE " + string.Join(" AND ", Clauses);
            if (Restrict > 0)
                SQLStatement += " LIMIT " + Restrict;
            Trans.Parameters = new List<object>(Values);
        }
    }

    /// <summary>The rows of a search, one column a mapping, and the key of each row in PK_DATA.</summary>
    public class Wxf : DataTable
    {
        private DataRow objRow;

        public Wxf() : base("Wxf")
        {
        }

        public void XDeclareStart() { Columns.Clear(); }

        public void XDeclare(AttributeMapping objAttribute) { Columns.Add(objAttribute.Name, typeof(string)); }

        public void XDeclareFinal() { Columns.Add("PK_DATA", typeof(string)); }

        public void AddNew() { objRow = NewRow(); }

        public object this[string name]
        {
            get { return objRow[name]; }
            set { objRow[name] = value ?? DBNull.Value; }
        }

        public string PK_DATA
        {
            get { return (string)objRow["PK_DATA"]; }
            set { objRow["PK_DATA"] = value; }
        }

        public void Update() { Rows.Add(objRow); }
    }

    /// <summary>Column facts read from SQLite: PK_COLUMN_BIT tells whether the column is its table's key.</summary>
    public class ZZCOLUMN : BLogic
    {
        public bool PK_COLUMN_BIT;
        private Dictionary<string, Dictionary<string, bool>> Tables = new Dictionary<string, Dictionary<string, bool>>();

        public void getDefault(string TABLE_NAME, string COLUMN_NAME)
        {
            if (!Tables.ContainsKey(TABLE_NAME))
                Tables[TABLE_NAME] = Trans.Columns(TABLE_NAME);
            Tables[TABLE_NAME].TryGetValue(COLUMN_NAME, out PK_COLUMN_BIT);
        }
    }

    public class ZZGeneral
    {
        public static string Base64Encoder(string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        /// <summary>A posted or query value of the current request, or "".</summary>
        public static string XRequest(string name)
        {
            return HttpContext.Current == null ? "" : HttpContext.Current.Request[name] ?? "";
        }

        private static string _DbName;

        /// <summary>The SQLite file of the DbName app setting (App_Data/UID02173A.db when unset), read once; a relative path lies in the application's folder.</summary>
        public static string DbName()
        {
            return _DbName ?? (_DbName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DbName"] ?? "App_Data/UID02173A.db"));
        }
    }

    /// <summary>The captions of ZZCAPTION: those of a screen, then those of every screen (UID_CODE ''), else the label itself.</summary>
    public class ZZCaptions
    {
        public string DbName = "";
        private VContexts Captions = new VContexts();

        public void LoadCaption()
        {
            foreach (DataRow objRow in new StreamContext(DbName).Select("SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION").Rows)
                Captions[objRow[0] + "|" + objRow[1]] = (string)objRow[2];
        }

        public string Caption(string UID_CODE, string LABEL_ID)
        {
            string caption = Captions[UID_CODE + "|" + LABEL_ID];
            return caption != "" ? caption : Caption(LABEL_ID);
        }

        public string Caption(string LABEL_ID)
        {
            string caption = Captions["|" + LABEL_ID];
            return caption != "" ? caption : LABEL_ID;
        }
    }

    /// <summary>Sign-in stand-in: a live block of ZZLIVE_BLOCK names the signed-in user and language.</summary>
    public class XLiveManagement
    {
        private static XLiveManagement objInstance = new XLiveManagement();
        public string DbName = "";

        public static XLiveManagement getInstance() { return objInstance; }

        public VContexts this[string ZZLiveBlock]
        {
            get { return VContexts.First(new StreamContext(DbName).Select("SELECT LOGON_ID, LOGON_LANG FROM ZZLIVE_BLOCK WHERE LIVE_BLOCK = @p0", ZZLiveBlock)); }
        }
    }

    /// <summary>The custom fields of ZZCDF set up for a screen, in ORDINAL order.</summary>
    public class ZZCDF : BLogic
    {
        public string UID_CODE = "";
        public List<VContexts> ZZCDFS = new List<VContexts>();

        public void Process()
        {
            ZZCDFS = VContexts.All(Trans.Select("SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE));
        }
    }

    /// <summary>The buttons of the ";" list of sets in BTNS_CODE, from ZZBTNS; some only for a loaded (Verified) record.</summary>
    public class ZZBTNS : BLogic
    {
        public string BTNS_CODE = "";
        public string UID_CODE = "";
        public string BTN_CLASS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public string DATA_STATUS_CODE = "";
        public UI.WebBTNS XWebBTNS = new UI.WebBTNS();

        public void Process()
        {
            foreach (string code in BTNS_CODE.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                foreach (DataRow objRow in Trans.Select("SELECT BTN_CODE, BTN_NAME01, NEED_VERIFIED FROM ZZBTNS WHERE BTNS_CODE = @p0"
                    + " AND (@p1 = '' OR BTN_CLASS_CODE = @p1) ORDER BY ORDINAL", code, BTN_CLASS_CODE).Rows)
                {
                    if (Convert.ToInt32(objRow[2]) == 0 || DATA_STATUS_CODE == "Verified")
                        XWebBTNS.Add((string)objRow[0], (string)objRow[1]);
                }
            }
        }
    }

    public class ZZTrace
    {
        public static bool IXLELIN_DEBUG_LOG;

        public static void Debug(string ZFILE_NAME, string text)
        {
            if (IXLELIN_DEBUG_LOG)
                Error(ZFILE_NAME, text);
        }

        public static void Error(string ZFILE_NAME, string text)
        {
            Console.Error.WriteLine(ZFILE_NAME + ": " + text);
        }
    }
}
