using System;
using System.Data;
using System.Web;
using System.Collections.Generic;

using Dot.StreamObject;

using Ixlelin.Entity;

using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The inherited ZZLiveBlock, Trans and ZZLOGON_ID members supply the context; every database
    /// call goes through Trans.
    /// </summary>
    public class UID02173AM : BLogic
    {
        /// <summary>
        /// Tag passed to ZZTrace.Debug so trace lines from this class can be told apart.
        /// </summary>
        private const string ZFILE_NAME = "UID02173AM";
        private const string IXLELIN_EDITION = "MIN";

        /// <summary>
        /// Scratch criteria object reused by Verify, AddNew, Update and Delete. Inside Retrieves a
        /// local variable of the same name hides this field, so assignments there touch the local
        /// only.
        /// </summary>
        private CriteriaRetrieve objRetrieveEntity;

        /// <summary>
        /// Holds the result of the latest user-table lookup; each lookup overwrites it.
        /// </summary>
        private List<EntityObject> objEntityContainer;

        /// <summary>
        /// Root condition of whichever criteria object was built last; it is replaced every time
        /// NewCondition is called on a fresh criteria.
        /// </summary>
        private Condition objCondition;

        /// <summary>
        /// Default-value provider keyed by UID_CODE, which the constructor sets; Default asks it
        /// for each field in turn.
        /// </summary>
        private ZZDefault objDefault = new ZZDefault();
        
        /// <summary>
        /// Several methods set TABLE_NAME on this helper before applying a condition, so the value
        /// one call leaves behind carries into the next call.
        /// </summary>
        private ZZDataPermission _DataPermission = new ZZDataPermission();
        
        /// <summary>
        /// Answers whether the logged-on user holds a named right such as ACCESS, ADDNEW, UPDATE or
        /// DELETE.
        /// </summary>
        private ZZDocsPermission _DocsPermission = new ZZDocsPermission();
        
        /// <summary>
        /// Supplies the ZZOrderByAsc setting that decides the sort direction used for record
        /// navigation in Retrieves.
        /// </summary>
        private ZZSetting _Setting = new ZZSetting();

        /// <summary>
        /// Turns the stored add and change timestamps into strings for the entity's UZADD_DATE and
        /// UZCHG_DATE fields.
        /// </summary>
        private XConvert _Convert = new XConvert();

        #region 合法信息過濾api

        public UID02173AM()
        {
            // Set in the constructor so the code is already there before Initialize or Default
            // run.
            objDefault.UID_CODE = "UID02173A";
        }
        
        /// <summary>
        /// Pushes the shared context into each helper. Afterwards it loads the data access rights
        /// for ZNTODOTM, which AddNew reads its security codes from.
        /// </summary>
        public void Initialize()
        {
            objDefault.ZZLiveBlock = this.ZZLiveBlock;
            objDefault.Trans = this.Trans;
            objDefault.ZZLOGON_ID = this.ZZLOGON_ID;

            _Convert.ZZLiveBlock = this.ZZLiveBlock;
            _Convert.Trans = this.Trans;

            _DataPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DataPermission.Trans = this.Trans;
            _DataPermission.TABLE_NAME = "ZNTODOTM";
            _DataPermission.ZZLOGON_ID = this.ZZLOGON_ID;
            // Runs with TABLE_NAME set to ZNTODOTM, so the rights it loads belong to the to-do
            // table.
            _DataPermission.DataAccessRight();
            
            _DocsPermission.ZZLiveBlock = this.ZZLiveBlock;
            _DocsPermission.Trans = this.Trans;

            _Setting.ZZLOGON_ID = this.ZZLOGON_ID;
            _Setting.Trans = this.Trans;
        }
        
        /// <summary>
        /// Collects every problem into _Entity.Exceptions instead of stopping at the first one.
        /// Callers test Exceptions.Count afterwards, as AddNew and Update do. The same entity
        /// object is returned.
        /// </summary>
        public UID02173AE Verify(UID02173AE _Entity)
        {
            _Entity.TODO_CODE = _Entity.TODO_CODE.Trim();

            // A missing name or a missing LOGON_ID each adds a DataMiss entry. Both checks run, so
            // an empty record ends up with two entries.
            if (Util.IsNullOrEmpty(_Entity.TODO_NAME01))
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_NAME01", "DataMiss", ""));
            }
            
            if (Util.IsNullOrEmpty(_Entity.LOGON_ID))
            {
                _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataMiss", ""));
            }
            
            // The user is looked up only when LOGON_ID is present, so a blank LOGON_ID leads to
            // DataMiss alone and never to DataNotFd.
            if (!Util.IsNullOrEmpty(_Entity.LOGON_ID))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                // The user lookup is narrowed by the caller's data rights on ZNUSERTM, so a user
                // outside those rights counts as not found. TABLE_NAME stays ZNUSERTM after this
                // point.
                _DataPermission.TABLE_NAME = "ZNUSERTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);

                // An empty result and a returned row that is not Verified both report DataNotFd
                // carrying the value that was entered.
                if (objEntityContainer.Count == 0)
                {
                    _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataNotFd", _Entity.LOGON_ID));
                }
                else
                {
                    ZNUSERTMEntity objLOGON_IDEntity = (ZNUSERTMEntity)objEntityContainer[0];
                    if (objLOGON_IDEntity.Verified)
                    {
                        // The entered LOGON_ID is replaced by the value stored on the matched user
                        // row.
                        _Entity.LOGON_ID = objLOGON_IDEntity.LOGON_ID;
                    }
                    else
                    {
                        _Entity.Exceptions.Add(new LogisticException("LOGON_ID", "DataNotFd", _Entity.LOGON_ID));
                    }
                }
            }
            
            return _Entity;
        }
        
        /// <summary>
        /// Verifies each entity in order and returns a new list of the same objects; an empty input
        /// gives an empty list.
        /// </summary>
        public List<UID02173AE> Verify(List<UID02173AE> _Entitys)
        {
            List<UID02173AE> Entitys = new List<UID02173AE>();
            
            foreach (UID02173AE oEntity in _Entitys)
            {
                Entitys.Add(Verify(oEntity));
            }

            return Entitys;
        }
        
       /// <summary>
       /// Runs every editable field through the default provider with its current value and writes
       /// back whatever comes out.
       /// </summary>
       public UID02173AE Default(UID02173AE _Entity)
        {
            _Entity.TODO_NAME01 = objDefault.getDefault("TODO_NAME01", _Entity.TODO_NAME01);
            _Entity.TODO_CODE = objDefault.getDefault("TODO_CODE", _Entity.TODO_CODE);
            _Entity.PRIT_CODE = objDefault.getDefault("PRIT_CODE", _Entity.PRIT_CODE);
            _Entity.TODO_STATUS = objDefault.getDefault("TODO_STATUS", _Entity.TODO_STATUS);
            _Entity.LOGON_ID = objDefault.getDefault("LOGON_ID", _Entity.LOGON_ID);
            _Entity.USER_NAME01 = objDefault.getDefault("USER_NAME01", _Entity.USER_NAME01);
            _Entity.TRGT_START = objDefault.getDefault("TRGT_START", _Entity.TRGT_START);
            _Entity.TRGT_FINAL = objDefault.getDefault("TRGT_FINAL", _Entity.TRGT_FINAL);
            _Entity.START_DATE = objDefault.getDefault("START_DATE", _Entity.START_DATE);
            _Entity.FINAL_DATE = objDefault.getDefault("FINAL_DATE", _Entity.FINAL_DATE);
            _Entity.TODO_CLASS = objDefault.getDefault("TODO_CLASS", _Entity.TODO_CLASS);
            _Entity.TODO_TAG = objDefault.getDefault("TODO_TAG", _Entity.TODO_TAG);
            _Entity.TODO_RMKS = objDefault.getDefault("TODO_RMKS", _Entity.TODO_RMKS);
            _Entity.PRIT_CODE = "06";
            return _Entity;
        }
        
        /// <summary>
        /// Applies Default to each entity in order and returns a new list holding the same objects.
        /// </summary>
        public List<UID02173AE> Default(List<UID02173AE> _Entitys)
        {
            List<UID02173AE> Entitys = new List<UID02173AE>();
            
            foreach (UID02173AE oEntity in _Entitys)
            {
                Entitys.Add(Default(oEntity));
            }

            return Entitys;
        }
        #endregion

        #region 表格類api

        #region Query
        /// <summary>
        /// Builds the grid result for query QID02173A. It needs the ACCESS right, adds up to three
        /// caller filters, reads the rows and places them in _Entity.Wxf, one row per record along
        /// with a primary-key string.
        /// </summary>
        public UID02173AE Search(XEventArgs objEventArgs, UID02173AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02173A", this.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02173A", "NotAccessRight", ""));
                return _Entity;
            }
            ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
            objZZSQLStatement.Trans = this.Trans;
            objZZSQLStatement.UID_CODE = "UID02173A";
            objZZSQLStatement.ZZLiveBlock = this.ZZLiveBlock;
            // The statement is limited to one row more than the caller's Top, while the reader
            // below is given Top itself; for Top 50 the statement allows 51.
            objZZSQLStatement.Restrict = objEventArgs.Top + 1;
            objZZSQLStatement.Process("QID02173A");
            ZZQLite objZZQLite = objZZSQLStatement.oZZQLite;
            // Filter pairs come from the event data as T1/V1, T2/V2 and T3/V3 and are passed to
            // AddXWhereClause with no checking here.
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T1"], objEventArgs.Data["V1"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T2"], objEventArgs.Data["V2"]);
            objZZQLite.AddXWhereClause("", objEventArgs.Data["T3"], objEventArgs.Data["V3"]);
            // Make has to run after all filters are added, because SQLStatement is read from the
            // builder right after it.
            objZZQLite.Make();
            QueryRows sqlReader = new QueryRows(Trans);
            sqlReader.CommandText = objZZQLite.SQLStatement;
            sqlReader.Top = objEventArgs.Top;
            sqlReader.Open();
            Wxf objWxf = new Wxf();
            // The column declarations are written between XDeclareStart and XDeclareFinal, in
            // AttributeMappings order, before any row is added.
            objWxf.XDeclareStart();
            foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
            {
                objWxf.XDeclare(objAttribute);
            }
            objWxf.XDeclareFinal();
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = this.Trans;
            String strPK_DATA;
            while (!sqlReader.EOF)
            {
                strPK_DATA = "";
                objWxf.AddNew();
                // Reader columns are read by position, so the query's column order has to match
                // the order of AttributeMappings.
                int iPosition = 0;
                foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
                {
                    object oValue = sqlReader[iPosition];
                    objWxf[objAttribute.Name] = oValue;
                    // Looks up each column's metadata to learn whether it belongs to the primary
                    // key; only key columns add to PK_DATA.
                    objZZCOLUMN.getDefault(objAttribute.TableName, objAttribute.ColumnName);
                    if (objZZCOLUMN.PK_COLUMN_BIT)
                    {
                        if (strPK_DATA != "")
                            strPK_DATA += "|";
                        // Each key column adds one Base64-encoded "COLUMN=value" piece, and pieces
                        // are joined with "|". A row with two key columns gives "piece1|piece2",
                        // while a row with none gives an empty string.
                        strPK_DATA += (ZZGeneral.Base64Encoder(objAttribute.ColumnName + "=" + oValue));
                    }
                    iPosition++;
                }

                // PK_DATA is set before Update commits the row, and MoveNext then advances the
                // reader.
                objWxf.PK_DATA = strPK_DATA;
                objWxf.Update();
                sqlReader.MoveNext();
            }
            sqlReader.Close();
            _Entity.Wxf = objWxf;
            return _Entity;
        }
        #endregion
        #endregion

        #region Basic功能
        
        #region Retrieves
        public UID02173AE Retrieves(XEventArgs objEventArgs, UID02173AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02173A", this.ZZLOGON_ID, "ACCESS"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02173A", "NotAccessRight", ""));
                return _Entity;
            }
            List<UID02173AE> Entities = new List<UID02173AE>();
            CriteriaRetrieve objRetrieveEntity = new CriteriaRetrieve(typeof(ZNTODOTMEntity));
            objRetrieveEntity.Top = objEventArgs.Top;
            objCondition = objRetrieveEntity.NewCondition();
            // bASC_FLAG is the sort direction for forward movement; it is read with the default
            // "YES", so ascending applies unless the setting says otherwise.
            bool bASC_FLAG = _Setting.getBoolean("ZZOrderByAsc", "YES");
            switch (objEventArgs.UDEF_CODE)
            {
                case "FIRST":
                    objRetrieveEntity.OrderBy("TODO_CODE", bASC_FLAG);
                    break;
                case "LAST":
                    // LAST sorts the opposite way, so the first row returned is the final one in
                    // the current order.
                    objRetrieveEntity.OrderBy("TODO_CODE", !bASC_FLAG);
                    break;
                case "NEXT":
                    if (_Entity.P_DATA == "")
                    { if (bASC_FLAG) objCondition.GreaterThan("TODO_CODE", _Entity.TODO_CODE); else objCondition.LessThan("TODO_CODE", _Entity.TODO_CODE); }
                    else
                    {
                        if (bASC_FLAG) objCondition.GreaterThan("TODO_CODE", _Entity.P_DATA); else objCondition.LessThan("TODO_CODE", _Entity.P_DATA);
                    }
                    objRetrieveEntity.OrderBy("TODO_CODE", bASC_FLAG);
                    break;
                case "PREV":
                    if (bASC_FLAG)
                        objCondition.LessThan("TODO_CODE", _Entity.TODO_CODE);
                    else
                        objCondition.GreaterThan("TODO_CODE", _Entity.TODO_CODE);
                    // PREV sorts against the navigation direction so that the nearest earlier code
                    // comes first; ascending from "T005" asks for codes below "T005" sorted
                    // descending.
                    objRetrieveEntity.OrderBy("TODO_CODE", !bASC_FLAG);
                    break;
                case "CANCEL":
                    objRetrieveEntity.OrderBy("TODO_CODE", bASC_FLAG);
                    break;
                case "LOOKUP":
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_COLUMN_NAME...[" + objEventArgs.Data["LOOKUP_COLUMN_NAME"]);
                    ZZTrace.Debug(ZFILE_NAME, "...LOOKUP_DATA...[" + objEventArgs.Data["LOOKUP_DATA"]);
                    string strLOOKUP_COLUMN_NAME = objEventArgs.Data["LOOKUP_COLUMN_NAME"];
                    string strLOOKUP_DATA = objEventArgs.Data["LOOKUP_DATA"];
                    // A trailing ";" is added before splitting, so "A;B" becomes "A;B;" and splits
                    // into "A", "B" and a final empty string. Each of these entries gets an
                    // Expression call.
                    strLOOKUP_COLUMN_NAME += ";";
                    string[] arrLOOKUP_COLUMN_NAMEs = strLOOKUP_COLUMN_NAME.Split(new char[] { ';' });
                    for (int i = 0; i < arrLOOKUP_COLUMN_NAMEs.Length; i++)
                    {
                        string strCOLUMN_NAME = arrLOOKUP_COLUMN_NAMEs[i];
                        // If the event data holds more than one entry, each column's expression is
                        // placed in its own child condition from NewCondition. Otherwise the
                        // expressions are added to the root condition directly.
                        if (objEventArgs.Data.Count > 1)
                        {
                            Condition newCondition = objCondition.NewCondition();
                            newCondition.Expression(strCOLUMN_NAME, strLOOKUP_DATA);
                        }
                        else
                        {
                            objCondition.Expression(strCOLUMN_NAME, strLOOKUP_DATA);
                        }
                    }
                    objRetrieveEntity.OrderBy("TODO_CODE", bASC_FLAG);
                    break;
                case "ACTIVETAB":
                    if (_Entity.TODO_CODE != "")
                        objCondition.Equals("TODO_CODE", _Entity.TODO_CODE);
                    objRetrieveEntity.OrderBy("TODO_CODE", bASC_FLAG);
                    break;
                default:
                    if (_Entity.TODO_CODE != "")
                        objCondition.Equals("TODO_CODE", _Entity.TODO_CODE);
                    objRetrieveEntity.OrderBy("TODO_CODE", bASC_FLAG);
                    break;
            }

            // The caller's data rights are merged into whichever condition the switch built, just
            // before the query runs.
            _DataPermission.AccessCondition(objCondition);
            List<ZNTODOTMEntity> objEntitys = Trans.RetrieveEntitys<ZNTODOTMEntity>(objRetrieveEntity);
            ZZTrace.Debug(ZFILE_NAME, "...123456...[" + objEntitys.Count);
            // Empty results are reported differently by mode: DataEOF for NEXT, DataBOF for PREV
            // and DataBlank for FIRST or LAST. LOOKUP and ACTIVETAB leave the entity as it was.
            if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "NEXT")
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataEOF", "DataEOF"));
                return _Entity;
            }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "PREV")
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataBOF", "DataBOF"));
                return _Entity;
            }
            else if (objEntitys.Count == 0 && (objEventArgs.UDEF_CODE == "FIRST" || objEventArgs.UDEF_CODE == "LAST"))
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataBlank", "DataBlank"));
                return _Entity;
            }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "LOOKUP")
            {
            }
            else if (objEntitys.Count == 0 && objEventArgs.UDEF_CODE == "ACTIVETAB")
            {
            }
            else if (objEntitys.Count == 0)
            {
                // When CANCEL finds no rows, the entity is still marked Verified; any other mode
                // that finds nothing leaves the status alone.
                if (objEventArgs.UDEF_CODE == "CANCEL")
                    _Entity.DATA_STATUS_CODE = "Verified";
            }
            else
            {
                // Only the first row is used; the ordering chosen above decides which row that is.
                ZNTODOTMEntity objZNTODOTMEntity = objEntitys[0];
                // This turns on the ZZTrace debug-log flag each time a record is found.
                ZZTrace.IXLELIN_DEBUG_LOG = true;
                _Entity.TODO_NAME01 = objZNTODOTMEntity.TODO_NAME01;
                _Entity.TODO_CODE = objZNTODOTMEntity.TODO_CODE;
                _Entity.PRIT_CODE = objZNTODOTMEntity.PRIT_CODE;
                _Entity.TODO_STATUS = objZNTODOTMEntity.TODO_STATUS;
                _Entity.LOGON_ID = objZNTODOTMEntity.LOGON_ID;
                _Entity.TRGT_START = objZNTODOTMEntity.TRGT_START;
                _Entity.TRGT_FINAL = objZNTODOTMEntity.TRGT_FINAL;
                _Entity.START_DATE = objZNTODOTMEntity.START_DATE;
                _Entity.FINAL_DATE = objZNTODOTMEntity.FINAL_DATE;
                _Entity.TODO_CLASS = objZNTODOTMEntity.TODO_CLASS;
                _Entity.TODO_TAG = objZNTODOTMEntity.TODO_TAG;
                _Entity.TODO_RMKS = objZNTODOTMEntity.TODO_RMKS;
                // Audit and security fields go into the U-prefixed entity fields, with the dates
                // turned into strings through XConvert.
                _Entity.UZADD_DATE = _Convert.ToDateTimeString(objZNTODOTMEntity.ZADD_DATE);
                _Entity.UZADD_USER = objZNTODOTMEntity.ZADD_USER;
                _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objZNTODOTMEntity.ZCHG_DATE);
                _Entity.UZCHG_USER = objZNTODOTMEntity.ZCHG_USER;
                _Entity.USECURITY_CODE1 = objZNTODOTMEntity.ZSECURITY_CODE1;
                _Entity.USECURITY_CODE2 = objZNTODOTMEntity.ZSECURITY_CODE2;
                _Entity.USECURITY_CODE3 = objZNTODOTMEntity.ZSECURITY_CODE3;
                _Entity.USECURITY_CODE4 = objZNTODOTMEntity.ZSECURITY_CODE4;
                _Entity.USECURITY_CODE5 = objZNTODOTMEntity.ZSECURITY_CODE5;
                _Entity.USECURITY_CODE6 = objZNTODOTMEntity.ZSECURITY_CODE6;

                ZZTrace.Debug(ZFILE_NAME, "_Entity.LOGON_ID=" + _Entity.LOGON_ID);
                // USER_NAME01 is filled from the user table only when a matching row exists and is
                // Verified; otherwise it keeps its earlier value.
                if (!Util.IsNullOrEmpty(_Entity.LOGON_ID))
                {
                    objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
                    objRetrieveEntity.Top = 1;
                    objCondition = objRetrieveEntity.NewCondition();
                    objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                    _DataPermission.TABLE_NAME = "ZNUSERTM";
                    _DataPermission.AccessCondition(objCondition);
                    objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                    ZZTrace.Debug(ZFILE_NAME, "ZNUSERTM" + objEntityContainer.Count);

                    if (objEntityContainer.Count > 0)
                    {
                        ZNUSERTMEntity objLOGON_IDEntity = (ZNUSERTMEntity)objEntityContainer[0];
                        if (objLOGON_IDEntity.Verified)
                        {
                            _Entity.LOGON_ID = objLOGON_IDEntity.LOGON_ID;
                            _Entity.USER_NAME01 = objLOGON_IDEntity.USER_NAME01;
                        }
                    }
                }

                // Verified marks that the entity now reflects a stored record.
                _Entity.DATA_STATUS_CODE = "Verified";
            }
            return _Entity;
        }

        #endregion

        #region AddNew
        public UID02173AE AddNew(UID02173AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02173A", this.ZZLOGON_ID, "ADDNEW"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02173A", "NotAddnewRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "ADDNEW";
            // Verify runs before the key is generated, so a record that fails checks uses up no
            // key.
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }
            ZNTODOTMEntity objZNTODOTMEntity = new ZNTODOTMEntity();
            ZZHDKeyLib objZZHDKeyLib = new ZZHDKeyLib();
            objZZHDKeyLib.Trans = this.Trans;
            objZZHDKeyLib.PREFIX_CODE = "UID02173A";
            objZZHDKeyLib.Process();
            _Entity.TODO_CODE = objZZHDKeyLib.DT_NO;
            objZNTODOTMEntity.TODO_CODE = _Entity.TODO_CODE;
            Trans.RetrieveEntity(objZNTODOTMEntity);

            // If a row already exists under the generated key, DataExist is returned and nothing
            // is saved.
            if (objZNTODOTMEntity.Verified)
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataExist", _Entity.TODO_CODE));
                return _Entity;
            }
            
            // Creation time and user are stamped on the server side and are never taken from the
            // caller.
            objZNTODOTMEntity.ZADD_DATE = DateTime.Now;
            objZNTODOTMEntity.ZADD_USER = this.ZZLOGON_ID;
            _DataPermission.TABLE_NAME = "ZNTODOTM";
            // TABLE_NAME is set back to ZNTODOTM before the rights are reloaded, because Verify
            // left it at ZNUSERTM. The six security codes and the security right are copied from
            // those rights.
            _DataPermission.DataAccessRight();
            objZNTODOTMEntity.ZSECURITY_CODE1 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE1");
            objZNTODOTMEntity.ZSECURITY_CODE2 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE2");
            objZNTODOTMEntity.ZSECURITY_CODE3 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE3");
            objZNTODOTMEntity.ZSECURITY_CODE4 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE4");
            objZNTODOTMEntity.ZSECURITY_CODE5 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE5");
            objZNTODOTMEntity.ZSECURITY_CODE6 = _DataPermission.ACCESS_AUTH.getValue("SECURITY_CODE6");
            objZNTODOTMEntity.ZSECURITY_RIGHT = _DataPermission.ACCESS_AUTH.getInteger("SECURITY_RIGHT");
            _Entity.UZADD_DATE = _Convert.ToDateTimeString(objZNTODOTMEntity.ZADD_DATE);
            _Entity.UZADD_USER = objZNTODOTMEntity.ZADD_USER;
            _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objZNTODOTMEntity.ZCHG_DATE);
            _Entity.UZCHG_USER = objZNTODOTMEntity.ZCHG_USER;
            _Entity.USECURITY_CODE1 = objZNTODOTMEntity.ZSECURITY_CODE1;
            _Entity.USECURITY_CODE2 = objZNTODOTMEntity.ZSECURITY_CODE2;
            _Entity.USECURITY_CODE3 = objZNTODOTMEntity.ZSECURITY_CODE3;
            _Entity.USECURITY_CODE4 = objZNTODOTMEntity.ZSECURITY_CODE4;
            _Entity.USECURITY_CODE5 = objZNTODOTMEntity.ZSECURITY_CODE5;
            _Entity.USECURITY_CODE6 = objZNTODOTMEntity.ZSECURITY_CODE6;
            objZNTODOTMEntity.TODO_NAME01 = _Entity.TODO_NAME01;
            objZNTODOTMEntity.TODO_CODE = _Entity.TODO_CODE;
            objZNTODOTMEntity.PRIT_CODE = _Entity.PRIT_CODE;
            objZNTODOTMEntity.TODO_STATUS = _Entity.TODO_STATUS;
            objZNTODOTMEntity.LOGON_ID = _Entity.LOGON_ID;
            objZNTODOTMEntity.TRGT_START = _Entity.TRGT_START;
            objZNTODOTMEntity.TRGT_FINAL = _Entity.TRGT_FINAL;
            objZNTODOTMEntity.START_DATE = _Entity.START_DATE;
            objZNTODOTMEntity.FINAL_DATE = _Entity.FINAL_DATE;
            objZNTODOTMEntity.TODO_CLASS = _Entity.TODO_CLASS;
            objZNTODOTMEntity.TODO_TAG = _Entity.TODO_TAG;
            objZNTODOTMEntity.TODO_RMKS = _Entity.TODO_RMKS;
            // The record is saved before the user-name lookup, so a failed lookup leaves the saved
            // row unchanged and only leaves USER_NAME01 unfilled.
            Trans.SaveChanges(objZNTODOTMEntity);
            ZZTrace.Debug(ZFILE_NAME, "_Entity.LOGON_ID=" + _Entity.LOGON_ID);
            if (!Util.IsNullOrEmpty(_Entity.LOGON_ID))
            {
                objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
                objRetrieveEntity.Top = 1;
                objCondition = objRetrieveEntity.NewCondition();
                objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                _DataPermission.TABLE_NAME = "ZNUSERTM";
                _DataPermission.AccessCondition(objCondition);
                objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                ZZTrace.Debug(ZFILE_NAME, "ZNUSERTM" + objEntityContainer.Count);

                if (objEntityContainer.Count > 0)
                {
                    ZNUSERTMEntity objLOGON_IDEntity = (ZNUSERTMEntity)objEntityContainer[0];
                    if (objLOGON_IDEntity.Verified)
                    {
                        _Entity.LOGON_ID = objLOGON_IDEntity.LOGON_ID;
                        _Entity.USER_NAME01 = objLOGON_IDEntity.USER_NAME01;
                    }
                }
            }

            // Marked Verified once the save has gone through.
            _Entity.DATA_STATUS_CODE = "Verified";
            return _Entity;
        }

        #endregion

        #region Update
        public UID02173AE Update(UID02173AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02173A", this.ZZLOGON_ID, "UPDATE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02173A", "NotUpdateRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "UPDATE";
            if (_Entity.TODO_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataMiss", ""));
            }
            _Entity = Verify(_Entity);
            if (_Entity.Exceptions.Count > 0)
            {
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(ZNTODOTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("TODO_CODE", _Entity.TODO_CODE);
            _DataPermission.TABLE_NAME = "ZNTODOTM";
            // The lookup is narrowed by the caller's update rights on ZNTODOTM. A record outside
            // those rights is not returned and is reported as DataNotFd.
            _DataPermission.UpdateCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                ZNTODOTMEntity objZNTODOTMEntity = (ZNTODOTMEntity)objEntity;
                if (objZNTODOTMEntity.Verified)
                {
                    // Only the change stamp and the editable fields are written; the creation
                    // stamp and security codes keep their stored values and are copied back to the
                    // entity after the save.
                    objZNTODOTMEntity.ZCHG_DATE = DateTime.Now;
                    objZNTODOTMEntity.ZCHG_USER = this.ZZLOGON_ID;
                    objZNTODOTMEntity.TODO_NAME01 = _Entity.TODO_NAME01;
                    objZNTODOTMEntity.TODO_CODE = _Entity.TODO_CODE;
                    objZNTODOTMEntity.PRIT_CODE = _Entity.PRIT_CODE;
                    objZNTODOTMEntity.TODO_STATUS = _Entity.TODO_STATUS;
                    objZNTODOTMEntity.LOGON_ID = _Entity.LOGON_ID;
                    objZNTODOTMEntity.TRGT_START = _Entity.TRGT_START;
                    objZNTODOTMEntity.TRGT_FINAL = _Entity.TRGT_FINAL;
                    objZNTODOTMEntity.START_DATE = _Entity.START_DATE;
                    objZNTODOTMEntity.FINAL_DATE = _Entity.FINAL_DATE;
                    objZNTODOTMEntity.TODO_CLASS = _Entity.TODO_CLASS;
                    objZNTODOTMEntity.TODO_TAG = _Entity.TODO_TAG;
                    objZNTODOTMEntity.TODO_RMKS = _Entity.TODO_RMKS;
                    Trans.SaveChanges(objZNTODOTMEntity);
                    ZZTrace.Debug(ZFILE_NAME, "_Entity.LOGON_ID=" + _Entity.LOGON_ID);
                    // Same user-name fill as in Retrieves and AddNew, run after the save.
                    if (!Util.IsNullOrEmpty(_Entity.LOGON_ID))
                    {
                        objRetrieveEntity = new CriteriaRetrieve(typeof(ZNUSERTMEntity));
                        objRetrieveEntity.Top = 1;
                        objCondition = objRetrieveEntity.NewCondition();
                        objCondition.Equals("LOGON_ID", _Entity.LOGON_ID);
                        _DataPermission.TABLE_NAME = "ZNUSERTM";
                        _DataPermission.AccessCondition(objCondition);
                        objEntityContainer = Trans.RetrieveEntitys(objRetrieveEntity);
                        ZZTrace.Debug(ZFILE_NAME, "ZNUSERTM" + objEntityContainer.Count);

                        if (objEntityContainer.Count > 0)
                        {
                            ZNUSERTMEntity objLOGON_IDEntity = (ZNUSERTMEntity)objEntityContainer[0];
                            if (objLOGON_IDEntity.Verified)
                            {
                                _Entity.LOGON_ID = objLOGON_IDEntity.LOGON_ID;
                                _Entity.USER_NAME01 = objLOGON_IDEntity.USER_NAME01;
                            }
                        }
                    }
                    _Entity.UZADD_DATE = _Convert.ToDateTimeString(objZNTODOTMEntity.ZADD_DATE);
                    _Entity.UZADD_USER = objZNTODOTMEntity.ZADD_USER;
                    _Entity.UZCHG_DATE = _Convert.ToDateTimeString(objZNTODOTMEntity.ZCHG_DATE);
                    _Entity.UZCHG_USER = objZNTODOTMEntity.ZCHG_USER;
                    _Entity.USECURITY_CODE1 = objZNTODOTMEntity.ZSECURITY_CODE1;
                    _Entity.USECURITY_CODE2 = objZNTODOTMEntity.ZSECURITY_CODE2;
                    _Entity.USECURITY_CODE3 = objZNTODOTMEntity.ZSECURITY_CODE3;
                    _Entity.USECURITY_CODE4 = objZNTODOTMEntity.ZSECURITY_CODE4;
                    _Entity.USECURITY_CODE5 = objZNTODOTMEntity.ZSECURITY_CODE5;
                    _Entity.USECURITY_CODE6 = objZNTODOTMEntity.ZSECURITY_CODE6;

                    // Set only on the success path; both DataNotFd branches leave DATA_STATUS_CODE
                    // untouched.
                    _Entity.DATA_STATUS_CODE = "Verified";
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataNotFd", ""));
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }

        #endregion

        #region Delete
        public UID02173AE Delete(UID02173AE _Entity)
        {
            if (!_DocsPermission.AccessRight("UID02173A", this.ZZLOGON_ID, "DELETE"))
            {
                _Entity.Exceptions.Add(new LogisticException("UID02173A", "NotDeleteRight", ""));
                return _Entity;
            }
            _Entity.ATVT_CODE = "DELETE";
            if (_Entity.TODO_CODE == "")
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataMiss", ""));
                return _Entity;
            }

            objRetrieveEntity = new CriteriaRetrieve(typeof(ZNTODOTMEntity));
            objCondition = objRetrieveEntity.NewCondition();
            objCondition.Equals("TODO_CODE", _Entity.TODO_CODE);
            // The caller's delete rights are merged into the key condition, so a row outside those
            // rights reads as not found.
            _DataPermission.DeleteCondition(objCondition);
            EntityObject objEntity = Trans.RetrieveEntity(objRetrieveEntity);
            if (objEntity != null)
            {
                if (objEntity.Verified)
                {
                    // On success nothing is added to the entity, so the caller sees an empty
                    // Exceptions list and the fields it sent.
                    Trans.DeleteEntity(objEntity);
                }
                else
                {
                    _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataNotFd", ""));
                    return _Entity;
                }
            }
            else
            {
                _Entity.Exceptions.Add(new LogisticException("TODO_CODE", "DataNotFd", ""));
            }
            return _Entity;
        }
        #endregion

        #endregion

        #region userDefine
        /// <summary>
        /// Dispatch point for custom methods by METHOD_CODE. Only the default case exists, so the
        /// entity is returned unchanged for any code.
        /// </summary>
        public UID02173AE UserDefine(XEventArgs cMethod, UID02173AE _Entity)
        {
            switch (cMethod.METHOD_CODE)
            { 
                default:
                    break;
            }

            return _Entity;
        }
        #endregion
    }
}
