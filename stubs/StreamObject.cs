// Stand-in for the Dot.StreamObject data layer, which cannot be had here: it maps entity classes to
// SQLite tables (Mono.Data.Sqlite) by their names. Only the members that the screen calls.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
    public class EntityObject
    {
        public bool Verified { get; set; }
    }

    public class Condition
    {
        internal Type EntityType;
        internal List<string[]> Terms = new List<string[]>();
        internal List<object> Values = new List<object>();
        internal List<Condition> Conditions = new List<Condition>();

        public void Equals(string column, object value) { Add(column, "=", value); }
        public void GreaterThan(string column, object value) { Add(column, ">", value); }
        public void LessThan(string column, object value) { Add(column, "<", value); }
        public void Expression(string column, string text) { Add(column, "LIKE", "%" + text + "%"); }

        /// <summary>A sub-condition: the sub-conditions of one condition are joined with OR.</summary>
        public Condition NewCondition()
        {
            Condition objCondition = new Condition();
            objCondition.EntityType = EntityType;
            Conditions.Add(objCondition);
            return objCondition;
        }

        private void Add(string column, string op, object value)
        {
            if (string.IsNullOrEmpty(column))
                return;
            Terms.Add(new string[] { column, op });
            Values.Add(value);
        }

        internal string Where(ICollection<string> columns, string table, List<object> args)
        {
            List<string> parts = new List<string>();
            for (int i = 0; i < Terms.Count; i++)
            {
                string column = Terms[i][0];
                if (column.StartsWith(table + "."))
                    column = column.Substring(table.Length + 1);
                if (!columns.Contains(column))
                    throw new ArgumentException("No column " + Terms[i][0] + " in " + table);
                parts.Add(column + " " + Terms[i][1] + " @p" + args.Count);
                args.Add(Values[i]);
            }
            List<string> ors = new List<string>();
            foreach (Condition objCondition in Conditions)
            {
                string sql = objCondition.Where(columns, table, args);
                if (sql != "")
                    ors.Add("(" + sql + ")");
            }
            if (ors.Count > 0)
                parts.Add("(" + string.Join(" OR ", ors) + ")");
            return string.Join(" AND ", parts);
        }
    }

    public class CriteriaRetrieve : Condition
    {
        public int Top;
        internal List<string> Orders = new List<string>();

        public CriteriaRetrieve(Type type)
        {
            EntityType = type;
        }

        public void OrderBy(string column, bool ascending)
        {
            Orders.Add(column + (ascending ? " ASC" : " DESC"));
        }
    }

    public class StreamContext
    {
        public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        private string _DbName;

        /// <summary>The values of the last ZZQLite statement, for QueryRows.</summary>
        public List<object> Parameters = new List<object>();

        public StreamContext(string DbName)
        {
            _DbName = DbName;
        }

        public DataTable Select(string sql, params object[] args)
        {
            DataTable objTable = new DataTable();
            using (SqliteConnection objConnection = Open())
            using (SqliteCommand objCommand = Command(objConnection, sql, args))
            using (IDataReader objReader = objCommand.ExecuteReader())
            {
                for (int i = 0; i < objReader.FieldCount; i++)
                    objTable.Columns.Add(objReader.GetName(i), typeof(object));
                while (objReader.Read())
                {
                    object[] values = new object[objReader.FieldCount];
                    objReader.GetValues(values);
                    objTable.Rows.Add(values);
                }
            }
            return objTable;
        }

        public int Execute(string sql, params object[] args)
        {
            using (SqliteConnection objConnection = Open())
            using (SqliteCommand objCommand = Command(objConnection, sql, args))
                return objCommand.ExecuteNonQuery();
        }

        /// <summary>The table's columns, the key ones marked true.</summary>
        public Dictionary<string, bool> Columns(string table)
        {
            Dictionary<string, bool> columns = new Dictionary<string, bool>();
            foreach (DataRow objRow in Select("PRAGMA table_info(" + table + ")").Rows)
                columns[(string)objRow["name"]] = Convert.ToInt32(objRow["pk"]) > 0;
            return columns;
        }

        private SqliteConnection Open()
        {
            SqliteConnection objConnection = new SqliteConnection("Data Source=" + _DbName + ";Version=3;FailIfMissing=True");
            objConnection.Open();
            return objConnection;
        }

        private static SqliteCommand Command(SqliteConnection objConnection, string sql, object[] args)
        {
            SqliteCommand objCommand = new SqliteCommand(sql, objConnection);
            for (int i = 0; i < args.Length; i++)
            {
                object value = args[i];
                if (value is DateTime)
                    value = (DateTime)value == DateTime.MinValue ? null : ((DateTime)value).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
                objCommand.Parameters.AddWithValue("@p" + i, value ?? DBNull.Value);
            }
            return objCommand;
        }

        private static string Table(Type type)
        {
            return type.Name.Substring(0, type.Name.Length - "Entity".Length);
        }

        private static FieldInfo[] Fields(Type type)
        {
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
        }

        /// <summary>The key column of the entity's table, and the entity's value in it.</summary>
        private string Key(EntityObject objEntity, out object value)
        {
            foreach (KeyValuePair<string, bool> column in Columns(Table(objEntity.GetType())))
            {
                if (column.Value)
                {
                    value = objEntity.GetType().GetField(column.Key).GetValue(objEntity);
                    return column.Key;
                }
            }
            throw new ArgumentException("No key in " + Table(objEntity.GetType()));
        }

        private static void Fill(EntityObject objEntity, DataRow objRow)
        {
            foreach (FieldInfo field in Fields(objEntity.GetType()))
            {
                object value = objRow[field.Name];
                if (field.FieldType == typeof(DateTime))
                    value = value is DBNull || (string)value == "" ? DateTime.MinValue : DateTime.ParseExact((string)value, DATE_FORMAT, CultureInfo.InvariantCulture);
                else if (field.FieldType == typeof(int))
                    value = value is DBNull ? 0 : Convert.ToInt32(value);
                else
                    value = value is DBNull ? "" : Convert.ToString(value);
                field.SetValue(objEntity, value);
            }
            objEntity.Verified = true;
        }

        /// <summary>Loads the row with the entity's key; Verified tells whether it exists.</summary>
        public void RetrieveEntity(EntityObject objEntity)
        {
            object value;
            string key = Key(objEntity, out value);
            DataTable objTable = Select("SELECT * FROM " + Table(objEntity.GetType()) + " WHERE " + key + " = @p0", value);
            if (objTable.Rows.Count > 0)
                Fill(objEntity, objTable.Rows[0]);
        }

        public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
        {
            List<EntityObject> objEntitys = RetrieveEntitys(objCriteria);
            return objEntitys.Count > 0 ? objEntitys[0] : null;
        }

        public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
        {
            return RetrieveEntitys(objCriteria).ConvertAll(e => (T)e);
        }

        public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
        {
            string table = Table(objCriteria.EntityType);
            List<object> args = new List<object>();
            string sql = "SELECT * FROM " + table;
            string where = objCriteria.Where(Columns(table).Keys, table, args);
            if (where != "")
                sql += " WHERE " + where;
            if (objCriteria.Orders.Count > 0)
                sql += " ORDER BY " + string.Join(", ", objCriteria.Orders);
            if (objCriteria.Top > 0)
                sql += " LIMIT " + objCriteria.Top;
            List<EntityObject> objEntitys = new List<EntityObject>();
            foreach (DataRow objRow in Select(sql, args.ToArray()).Rows)
            {
                EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
                Fill(objEntity, objRow);
                objEntitys.Add(objEntity);
            }
            return objEntitys;
        }

        /// <summary>Inserts a new entity, or updates the row of one that was loaded.</summary>
        public void SaveChanges(EntityObject objEntity)
        {
            FieldInfo[] fields = Fields(objEntity.GetType());
            List<object> args = new List<object>();
            List<string> names = new List<string>();
            foreach (FieldInfo field in fields)
            {
                names.Add(field.Name + " = @p" + args.Count);
                args.Add(field.GetValue(objEntity));
            }
            string table = Table(objEntity.GetType());
            if (objEntity.Verified)
            {
                object value;
                string key = Key(objEntity, out value);
                string sql = "UPDATE " + table + " SET " + string.Join(", ", names) + " WHERE " + key + " = @p" + args.Count;
                args.Add(value);
                Execute(sql, args.ToArray());
            }
            else
            {
                Execute("INSERT INTO " + table + " (" + string.Join(", ", Array.ConvertAll(fields, f => f.Name)) + ") VALUES ("
                    + string.Join(", ", names.ConvertAll(n => n.Substring(n.IndexOf('@')))) + ")", args.ToArray());
                objEntity.Verified = true;
            }
        }

        public void DeleteEntity(EntityObject objEntity)
        {
            object value;
            string key = Key(objEntity, out value);
            Execute("DELETE FROM " + Table(objEntity.GetType()) + " WHERE " + key + " = @p0", value);
            objEntity.Verified = false;
        }
    }

    /// <summary>Reads the rows of a statement; the values of a ZZQLite statement come from the shared StreamContext.</summary>
    public class QueryRows
    {
        private StreamContext Trans;
        private DataTable objTable;
        private int iPosition;
        public string CommandText = "";
        public int Top;

        public QueryRows(StreamContext Trans)
        {
            this.Trans = Trans;
        }

        public void Open()
        {
            objTable = Trans.Select(CommandText, Trans.Parameters.ToArray());
            iPosition = 0;
        }

        public bool EOF
        {
            get { return iPosition >= objTable.Rows.Count || (Top > 0 && iPosition >= Top); }
        }

        public object this[int index]
        {
            get { return objTable.Rows[iPosition][index]; }
        }

        public void MoveNext()
        {
            iPosition++;
        }

        public void Close()
        {
            objTable = null;
        }
    }
}
