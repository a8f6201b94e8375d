/*
 * Tests the to-do model UID02173AM directly against its database, with no web page involved. Each
 * test adds rows through the model, then checks the returned entity's fields and exceptions, and
 * checks the stored table through Trans. xUnit builds a new class instance for each test, so the
 * field initializer gives every test its own empty database, and the first code added in a test is
 * expected to be TD0000000001. Model logs on as a given user. Add, Move and Error wrap AddNew,
 * Retrieves and the entity's exception list, and Count reads the table directly.
 */
using System;
using System.Data;
using System.IO;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Business;
using Ixlelin.UserPanel;
using Xunit;

public class UID02173AMTests
{
    /// <summary>
    /// A new Guid-named file for every instance, so no two tests share rows.
    /// </summary>
    private readonly StreamContext Trans = NewDatabase(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db"));

    /// <summary>A fresh SQLite file made from db/UID02173A.sql.</summary>
    public static StreamContext NewDatabase(string path)
    {
        // Writing an empty file also truncates any file already at that path, so the script always
        // runs on an empty database. The page tests depend on this because they pass the path
        // ZZGeneral.DbName() gives rather than a new one.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, new byte[0]);
        StreamContext objTrans = new StreamContext(path);
        // The schema and seed rows are read from UID02173A.sql in the test output folder, so that
        // file must be copied next to the built test assembly.
        objTrans.Execute(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "UID02173A.sql")));
        return objTrans;
    }

    /// <summary>
    /// Every model shares this test's Trans, so a row saved by one model is visible to the next,
    /// even when the next one logs on as another user. The live block "LB-" plus the logon id
    /// matches what the page tests send for each user.
    /// </summary>
    private UID02173AM Model(string LOGON_ID)
    {
        UID02173AM objModel = new UID02173AM();
        objModel.ZZLiveBlock = "LB-" + LOGON_ID;
        objModel.ZZLOGON_ID = LOGON_ID;
        objModel.Trans = Trans;
        objModel.Initialize();
        return objModel;
    }

    /// <summary>
    /// by is the user doing the add, and LOGON_ID is the owner stored on the to-do. The tag is the
    /// lowercased name, so "Pay rent" is stored with tag "pay rent", which the lookup test finds by
    /// "pay".
    /// </summary>
    private UID02173AE Add(string name, string LOGON_ID = "ADMIN", string by = "ADMIN")
    {
        UID02173AE objEntity = new UID02173AE();
        objEntity.TODO_NAME01 = name;
        objEntity.LOGON_ID = LOGON_ID;
        objEntity.TODO_TAG = name.ToLower();
        return Model(by).AddNew(objEntity);
    }

    /// <summary>
    /// data holds key and value pairs for objArgs.Data, so it needs an even count; with an odd
    /// count the last data[i + 1] throws IndexOutOfRangeException. A null entity is replaced by a
    /// blank one.
    /// </summary>
    private UID02173AE Move(string code, UID02173AE objEntity = null, string by = "ADMIN", params string[] data)
    {
        XEventArgs objArgs = new XEventArgs();
        objArgs.UDEF_CODE = code;
        for (int i = 0; i < data.Length; i += 2)
            objArgs.Data[data[i]] = data[i + 1];
        return Model(by).Retrieves(objArgs, objEntity ?? new UID02173AE());
    }

    private static string Error(UID02173AE objEntity)
    {
        return string.Join(",", objEntity.Exceptions.ConvertAll(e => e.FIELD_NAME + ":" + e.ERROR_CODE));
    }

    /// <summary>
    /// Counts through Trans rather than a model, so it sees every stored row regardless of any
    /// user's rights.
    /// </summary>
    private int Count()
    {
        return Convert.ToInt32(Trans.Select("SELECT COUNT(*) FROM ZNTODOTM").Rows[0][0]);
    }

    [Fact]
    public void AddNewSavesWithNewCodeAuditAndUserName()
    {
        UID02173AE objEntity = Add("Write report");
        Assert.Equal("", Error(objEntity));
        Assert.Equal("TD0000000001", objEntity.TODO_CODE);
        Assert.Equal("Verified", objEntity.DATA_STATUS_CODE);
        Assert.Equal("Administrator", objEntity.USER_NAME01);
        Assert.Equal("ADMIN", objEntity.UZADD_USER);
        Assert.NotEqual("", objEntity.UZADD_DATE);
        DataRow objRow = Trans.Select("SELECT * FROM ZNTODOTM").Rows[0];
        Assert.Equal("Write report", objRow["TODO_NAME01"]);
        Assert.Equal("ADMIN", objRow["ZADD_USER"]);
        Assert.Equal("TD0000000002", Add("Second").TODO_CODE);
    }

    [Fact]
    public void AddNewRefusesMissingNameAndUnknownUser()
    {
        Assert.Equal("TODO_NAME01:DataMiss", Error(Add("")));
        Assert.Equal("LOGON_ID:DataNotFd", Error(Add("Call", "NOBODY")));
        Assert.Equal("LOGON_ID:DataMiss", Error(Add("Call", "")));
        Assert.Equal(0, Count());
    }

    [Fact]
    public void UpdateChangesTheStoredRow()
    {
        UID02173AE objEntity = Add("Draft");
        objEntity.TODO_NAME01 = "Final";
        objEntity = Model("SALES").Update(objEntity);
        // SALES cannot find ADMIN's row, so the update is refused as not found. The same entity is
        // reused and Error reads every exception it still holds, which is why the exceptions are
        // cleared before the retry.
        Assert.Equal("TODO_CODE:DataNotFd", Error(objEntity));
        objEntity.Exceptions.Clear();
        objEntity = Model("ADMIN").Update(objEntity);
        Assert.Equal("", Error(objEntity));
        Assert.Equal("ADMIN", objEntity.UZCHG_USER);
        DataRow objRow = Trans.Select("SELECT * FROM ZNTODOTM").Rows[0];
        Assert.Equal("Final", objRow["TODO_NAME01"]);
        Assert.NotEqual(DBNull.Value, objRow["ZCHG_DATE"]);

        UID02173AE objBlank = new UID02173AE();
        objBlank.TODO_NAME01 = "X";
        objBlank.LOGON_ID = "ADMIN";
        Assert.Equal("TODO_CODE:DataMiss", Error(Model("ADMIN").Update(objBlank)));
    }

    [Fact]
    public void DeleteRemovesTheRow()
    {
        UID02173AE objEntity = Add("Old");
        Assert.Equal("", Error(Model("ADMIN").Delete(objEntity)));
        Assert.Equal(0, Count());
        Assert.Equal("TODO_CODE:DataNotFd", Error(Model("ADMIN").Delete(objEntity)));
    }

    [Fact]
    public void RetrievesMovesThroughTheRowsInCodeOrder()
    {
        // On an empty table FIRST reports DataBlank. After three adds, NEXT from the last row
        // gives DataEOF and PREV from the first row gives DataBOF.
        Assert.Equal("TODO_CODE:DataBlank", Error(Move("FIRST")));
        Add("One");
        Add("Two");
        Add("Three");
        UID02173AE objEntity = Move("FIRST");
        Assert.Equal("TD0000000001", objEntity.TODO_CODE);
        Assert.Equal("Administrator", objEntity.USER_NAME01);
        // The same objEntity is passed to both NEXT calls, and the second one expects
        // TD0000000003, so the test relies on Retrieves moving the entity it is given.
        Assert.Equal("TD0000000002", Move("NEXT", objEntity).TODO_CODE);
        Assert.Equal("TD0000000003", Move("NEXT", objEntity).TODO_CODE);
        Assert.Equal("TODO_CODE:DataEOF", Error(Move("NEXT", objEntity)));
        Assert.Equal("TD0000000002", Move("PREV", Move("LAST")).TODO_CODE);
        Assert.Equal("TODO_CODE:DataBOF", Error(Move("PREV", Move("FIRST"))));
        UID02173AE objGiven = new UID02173AE();
        objGiven.TODO_CODE = "TD0000000002";
        Assert.Equal("Two", Move("", objGiven).TODO_NAME01);

        // Setting ZZOrderByAsc to NO reverses the order, so FIRST now gives the highest code.
        Trans.Execute("UPDATE ZZSETTING SET SETTING_VALUE = 'NO' WHERE SETTING_NAME = 'ZZOrderByAsc'");
        Assert.Equal("TD0000000003", Move("FIRST").TODO_CODE);
    }

    [Fact]
    public void LookupMatchesOneOrAnyOfSeveralColumns()
    {
        Add("Buy milk");
        Add("Pay rent");
        Assert.Equal("Pay rent", Move("LOOKUP", null, "ADMIN", "LOOKUP_COLUMN_NAME", "TODO_NAME01", "LOOKUP_DATA", "rent").TODO_NAME01);
        Assert.Equal("Pay rent", Move("LOOKUP", null, "ADMIN", "LOOKUP_COLUMN_NAME", "ZNTODOTM.TODO_CODE;TODO_TAG", "LOOKUP_DATA", "pay").TODO_NAME01);
        Assert.Equal("", Move("LOOKUP", null, "ADMIN", "LOOKUP_COLUMN_NAME", "TODO_TAG", "LOOKUP_DATA", "rice").TODO_CODE);
    }

    [Fact]
    public void SearchFiltersTheStoredQuery()
    {
        Add("Buy milk");
        Add("Pay rent");
        XEventArgs objArgs = new XEventArgs();
        objArgs.Top = 10;
        objArgs.Data["T1"] = "ZNTODOTM.TODO_NAME01";
        objArgs.Data["V1"] = "rent";
        objArgs.Data["T2"] = "USER_NAME01";
        objArgs.Data["V2"] = "admin";
        Wxf objWxf = Model("ADMIN").Search(objArgs, new UID02173AE()).Wxf;
        Assert.Equal(1, objWxf.Rows.Count);
        Assert.Equal("Pay rent", objWxf.Rows[0]["TODO_NAME01"]);
        Assert.Equal(ZZGeneral.Base64Encoder("TODO_CODE=TD0000000002"), objWxf.Rows[0]["PK_DATA"]);

        for (int i = 1; i <= 11; i++)
            Add("Call " + i);
        // Eleven rows contain "Call" and Top is 12, so all eleven are expected back.
        objArgs = new XEventArgs();
        objArgs.Top = 12;
        objArgs.Data["T1"] = "ZNTODOTM.TODO_NAME01";
        objArgs.Data["V1"] = "call";
        Assert.Equal(11, Model("ADMIN").Search(objArgs, new UID02173AE()).Wxf.Rows.Count);
    }

    [Fact]
    public void DefaultFillsStoredDefaults()
    {
        UID02173AE objEntity = new UID02173AE();
        objEntity.TODO_CLASS = "HOME";
        objEntity = Model("ADMIN").Default(objEntity);
        Assert.Equal("OPEN", objEntity.TODO_STATUS);
        Assert.Equal("HOME", objEntity.TODO_CLASS);
        Assert.Equal("06", objEntity.PRIT_CODE);
    }

    [Fact]
    public void RightsLimitWhatAUserMayDoAndSee()
    {
        UID02173AE objEntity = Add("Mine");
        // GUEST lacks every right, and each refusal is reported against the screen code UID02173A
        // rather than a field. The count of one shows nothing was changed.
        Assert.Equal("UID02173A:NotAddnewRight", Error(Add("Guest's", "GUEST", "GUEST")));
        Assert.Equal("UID02173A:NotUpdateRight", Error(Model("GUEST").Update(objEntity)));
        objEntity.Exceptions.Clear();
        Assert.Equal("UID02173A:NotDeleteRight", Error(Model("GUEST").Delete(objEntity)));
        Assert.Equal(1, Count());

        // A to-do added by SALES is stamped with SALES as its security code. SALES sees that row
        // first, while ADMIN still starts at TD0000000001, so ADMIN's row is hidden from SALES.
        UID02173AE objSales = Add("Visit client", "SALES", "SALES");
        Assert.Equal("SALES", objSales.USECURITY_CODE1);
        Assert.Equal(objSales.TODO_CODE, Move("FIRST", null, "SALES").TODO_CODE);
        Assert.Equal("TD0000000001", Move("FIRST").TODO_CODE);
    }
}
