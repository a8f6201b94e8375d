/*
 * Drives the to-do screen UID02173A the way a browser would. Each Get builds an HttpContext for a
 * request to UID02173A.aspx, runs the page's Process, and returns everything written, HTML or XML,
 * as one string. Post only adds IsPostBack=1, so form fields travel in the query string, which
 * HttpRequest's indexer reads along with the form. The tests check the output with regular
 * expressions and check stored rows through Trans.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.UserPanel;
using Xunit;

/// <summary>The screen as a browser drives it: each request runs through the page UID02173A.</summary>
public class UID02173ATests
{
    private readonly StreamContext Trans;

    public UID02173ATests()
    {
        // Outside a web host the settings can be read only while no request is current.
        HttpContext.Current = null;
        // The database is made at the path ZZGeneral.DbName() gives, because Process is given no
        // connection and must find the database there. Trans is kept for setup inserts and direct
        // checks.
        Trans = UID02173AMTests.NewDatabase(ZZGeneral.DbName());
    }

    private string Get(string query, string live = "LB-ADMIN")
    {
        StringWriter objWriter = new StringWriter();
        // The query always starts with the live block, which is LB-ADMIN unless a test passes
        // another user. The response and the HtmlTextWriter share one StringWriter, so whatever
        // the page writes either way ends up in the result.
        HttpContext objContext = new HttpContext(new HttpRequest("", "http://127.0.0.1/UID02173A.aspx", "ZZLiveBlock=" + live + "&" + query), new HttpResponse(objWriter));
        HttpContext.Current = objContext;
        UID02173A.Process(objContext, new HtmlTextWriter(objWriter));
        return objWriter.ToString();
    }

    private string Post(string query, string live = "LB-ADMIN")
    {
        return Get("IsPostBack=1&" + query, live);
    }

    private static string Value(string html, string name)
    {
        // Reads the value attribute of the field Txt_ZNTODOTM_<name>. A missing field gives "",
        // because a failed match has an empty group. The value is attribute-encoded, so only plain
        // text compares equal.
        return Regex.Match(html, "name=\"Txt_ZNTODOTM_" + name + "\" value=\"([^\"]*)\"").Groups[1].Value;
    }

    private static int Rows(string html)
    {
        // Counts grid rows by their links. The grid links only the first key column of each row,
        // so each row adds one link.
        return Regex.Matches(html, "lnk_ZNTODOTM_TODO_CODE=").Count;
    }

    private string Add(string name, string tag = "")
    {
        // name and tag go into the query unencoded, so callers write spaces as +. For example,
        // "Buy+milk" is read back as "Buy milk".
        return Post("ZZEventStatus=ADDNEW&Txt_ZNTODOTM_TODO_NAME01=" + name + "&Txt_ZNTODOTM_LOGON_ID=ADMIN&Txt_ZNTODOTM_TODO_TAG=" + tag);
    }

    [Fact]
    public void OpeningShowsTheCaptionedFormListsToolbarAndGrid()
    {
        // Sixteen rows with a page size of 15 leave 15 links on page 0 and one link on page 1,
        // which is requested with Wxf_PAGE.
        for (int i = 1; i <= 16; i++)
            Add("Task" + i);
        string html = Get("");
        Assert.Contains("<title>To-do list</title>", html);
        Assert.Contains("<th>To-do *</th>", html);
        Assert.Contains("<option value=\"06\">Some day</option>", html);
        Assert.Contains("<option value=\"DONE\">Done</option>", html);
        Assert.Contains("value=\"FIRST\">First</button>", html);
        // Buttons inserted after the first request appear on the next one.
        Trans.Execute("INSERT INTO ZZBTNS VALUES ('UID02173A_FUNS', 1, 'UserDefine', 'Recount', 'FUNS', 0), ('UID02173A', 1, 'PRINT', 'Print', 'PRINT', 0)");
        html = Get("");
        Assert.Contains("value=\"UserDefine\">Recount</button>", html);
        Assert.Contains("value=\"PRINT\">Print</button>", html);
        Assert.Contains("<th>Security code 1</th>", html);
        Assert.Equal(15, Rows(html));
        Assert.Equal(1, Rows(Get("Wxf_PAGE=1")));
        // GUEST does not see the security code field, and a logon with no rights gets the refusal
        // text instead of the screen.
        Assert.DoesNotContain("Security code 1", Get("", "LB-GUEST"));
        Assert.Contains("you may not open this screen", Get("", "LB-NOBODY"));
    }

    [Fact]
    public void NewAddSaveAndDeleteWorkFromTheForm()
    {
        string html = Post("ZZEventStatus=New");
        // New fills in the stored defaults: priority 06 is selected and the class is GENERAL.
        Assert.Contains("<option value=\"06\" selected>", html);
        Assert.Equal("GENERAL", Value(html, "TODO_CLASS"));

        Assert.Contains("To-do: must be filled in", Add(""));
        html = Add("Buy+milk");
        Assert.Equal("TD0000000001", Value(html, "TODO_CODE"));
        Assert.Equal("Administrator", Regex.Match(html, "name=\"Txt_VARIABLE_USER_NAME01\" value=\"([^\"]*)\"").Groups[1].Value);
        Assert.Equal("ADMIN", Value(html, "UZADD_USER"));
        Assert.Contains("value=\"UPDATE\"", html);
        // After a save, the form shows the new row, the toolbar offers UPDATE, and the grid marks
        // the saved row as selected.
        Assert.Contains("<tr class=\"selected\"><td><a", html);

        html = Post("ZZEventStatus=UPDATE&Txt_ZNTODOTM_TODO_CODE=TD0000000001&Txt_ZNTODOTM_TODO_NAME01=Buy+bread&Txt_ZNTODOTM_LOGON_ID=ADMIN");
        Assert.Equal("ADMIN", Value(html, "UZCHG_USER"));
        Assert.Equal("Buy bread", Trans.Select("SELECT TODO_NAME01 FROM ZNTODOTM").Rows[0][0]);

        Post("ZZEventStatus=DELETE&Txt_ZNTODOTM_TODO_CODE=TD0000000001");
        Assert.Equal(0, Trans.Select("SELECT * FROM ZNTODOTM").Rows.Count);
    }

    [Fact]
    public void ToolbarAndGridLinksMoveThroughTheToDos()
    {
        Add("One");
        Add("Two");
        Assert.Equal("TD0000000001", Value(Post("ZZEventStatus=FIRST"), "TODO_CODE"));
        Assert.Equal("TD0000000002", Value(Post("ZZEventStatus=NEXT&Txt_ZNTODOTM_TODO_CODE=TD0000000001"), "TODO_CODE"));
        Assert.Contains("this is the last record", Post("ZZEventStatus=NEXT&Txt_ZNTODOTM_TODO_CODE=TD0000000002"));
        Assert.Equal("One", Value(Post("ZZEventStatus=PREV&Txt_ZNTODOTM_TODO_CODE=TD0000000002"), "TODO_NAME01"));
        Assert.Contains("this is the first record", Post("ZZEventStatus=PREV&Txt_ZNTODOTM_TODO_CODE=TD0000000001"));
        Assert.Equal("Two", Value(Post("ZZEventStatus=LAST"), "TODO_NAME01"));
        Assert.Equal("Two", Value(Get("lnk_ZNTODOTM_TODO_CODE=TD0000000002"), "TODO_NAME01"));
    }

    [Fact]
    public void LookupBarFiltersTheGridAndMovesTheForm()
    {
        Add("Buy+milk", "shop");
        Add("Pay+rent", "home");
        Add("Water+plants", "home");
        // ZZLOOKUP_ANY_COLUMN searches all the lookup columns at once, so the tag "home" matches
        // two rows. The grid is filtered to those rows, and the form moves to the first one, "Pay
        // rent".
        string html = Post("ZZEventStatus=LOOKUP&Txt_Quick_Field=ZZLOOKUP_ANY_COLUMN&Txt_Quick_Data=home");
        Assert.Equal(2, Rows(html));
        Assert.Equal("Pay rent", Value(html, "TODO_NAME01"));
        html = Post("ZZEventStatus=LOOKUP&Txt_Quick_Field=ZNTODOTM.TODO_NAME01&Txt_Quick_Data=plant");
        Assert.Equal(1, Rows(html));
        Assert.Equal("Water plants", Value(html, "TODO_NAME01"));
    }

    [Fact]
    public void SearchAnswersTheMatchingRows()
    {
        Add("Buy+milk", "shop");
        Add("Pay+rent", "home");
        // ZZEventArgs carries its own query string, so it is URL-encoded a second time. The answer
        // is XML, with an element for each column and PK_DATA holding the Base64 key.
        string xml = Get("ZZEventStatus=Search&ZZEventArgs=" + HttpUtility.UrlEncode("T1=ZNTODOTM.TODO_TAG&V1=home"));
        Assert.Contains("<TODO_NAME01>Pay rent</TODO_NAME01>", xml);
        Assert.DoesNotContain("Buy milk", xml);
        Assert.Contains("<PK_DATA>" + ZZGeneral.Base64Encoder("TODO_CODE=TD0000000002") + "</PK_DATA>", xml);
    }

    [Fact]
    public void CustomFieldsAppearAsTheControlOfTheirType()
    {
        // Each ZZCDF row adds a field named Txt_CDF_ plus its code. Type D is expected to render
        // as a text input with a placeholder, and type L as a checkbox, each in a cell spanning
        // one column.
        Trans.Execute("INSERT INTO ZZCDF VALUES ('UID02173A', 'DUE', 'Due', 'D', 10, 0, 'ADDNEW,UPDATE', 'YES', '', 1),"
            + " ('UID02173A', 'DONE', 'Done', 'L', 1, 0, 'ADDNEW,UPDATE', 'NO', '', 2)");
        string html = Get("");
        Assert.Contains("<th>Due</th><td colspan=\"1\"><input type=\"text\" name=\"Txt_CDF_DUE\" value=\"\" size=\"10\" placeholder=\"\">", html);
        Assert.Contains("<th>Done *</th><td colspan=\"1\"><input type=\"checkbox\" name=\"Txt_CDF_DONE\"", html);
    }
}
