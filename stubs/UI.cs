// Stand-in for Ixlelin.Framework.UI, the web controls of the framework, which cannot be had here:
// only the members that the screen calls, writing one plain HTML page.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// <summary>A control of a form: STATUS_CODE "HIDDEN" hides it, one naming ADDNEW or UPDATE makes it an input, else it is read-only.</summary>
    public class AComponent
    {
        public string Name = "";
        public string Text = "";
        public string Caption = "";
        public int Length;
        public int Height;
        public int Decimal_Point;
        public string STATUS_CODE = "";
        public bool Compulsory;
        public int COLSPAN = 1;
        public int ROWSPAN = 1;
        public int Index;
        public bool NEW_LINE;
        public bool NEW_CELL;
        public bool LINE_REVEAL;
        public string OnBlurEvents = "";

        public bool Editable
        {
            get { return STATUS_CODE.Contains("ADDNEW") || STATUS_CODE.Contains("UPDATE"); }
        }

        public virtual string Html(StreamContext Trans)
        {
            if (STATUS_CODE == "HIDDEN")
                return Input("hidden", "");
            return Input("text", (Length > 0 ? " size=\"" + Length + "\"" : "") + (Editable ? "" : " readonly"));
        }

        protected string Input(string type, string extra)
        {
            return "<input type=\"" + type + "\" name=\"" + Name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\"" + extra + ">";
        }
    }
}

namespace Ixlelin.Framework.UI
{
    /// <summary>The window status: a value the view set, else the request's field or query value, else "".</summary>
    public class XStatus : VContexts
    {
        private HttpRequest Request;

        public void OnInit(HttpContext objHttpContext) { Request = objHttpContext.Request; }

        public new string this[string key]
        {
            get { return ContainsKey(key) ? base[key] : Request[key] ?? ""; }
            set { base[key] = value; }
        }
    }

    public class WebPanels
    {
        private VContexts Values = new VContexts();

        public string this[string UID_CODE, string key]
        {
            get { return Values[UID_CODE + "|" + key]; }
            set { Values[UID_CODE + "|" + key] = value; }
        }

        public void setValue(string UID_CODE, string key, string value) { this[UID_CODE, key] = value; }
    }

    public class dbTab : BLogic
    {
        public string UID_CODE = "";
        public WebPanels Panels;

        public void Create() { Panels = new WebPanels(); }
    }

    /// <summary>Offers the values of ACTIVE_FIELD (TABLE.COLUMN) to the text box it is bound to.</summary>
    public class WebBrowser
    {
        public string UGET_CODE = "";
        public string Data_Viewer = "";
        public string ACTIVE_FIELD = "";

        public string Html(string Name, StreamContext Trans)
        {
            string[] field = ACTIVE_FIELD.Split('.');
            StringBuilder html = new StringBuilder("<datalist id=\"" + Name + "_list\">");
            foreach (DataRow objRow in Trans.Select("SELECT DISTINCT " + field[1] + " FROM " + field[0] + " ORDER BY 1").Rows)
                html.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(Convert.ToString(objRow[0])) + "\">");
            return html.Append("</datalist>").ToString();
        }
    }

    public class WebTextBox : AComponent
    {
        public WebBrowser Browser;
        public string UGET_CODE = "";

        public override string Html(StreamContext Trans)
        {
            if (Browser == null || !Editable)
                return base.Html(Trans);
            return base.Html(Trans).Replace(">", " list=\"" + Name + "_list\">") + Browser.Html(Name, Trans);
        }
    }

    public class WebDateBox : AComponent
    {
        public string Title = "";

        public override string Html(StreamContext Trans)
        {
            return base.Html(Trans).Replace(">", " placeholder=\"" + HttpUtility.HtmlAttributeEncode(Title) + "\">");
        }
    }

    public class WebMemoBox : AComponent
    {
        public override string Html(StreamContext Trans)
        {
            return "<textarea name=\"" + Name + "\" rows=\"" + Height + "\" cols=\"" + Length + "\"" + (Editable ? "" : " readonly") + ">"
                + HttpUtility.HtmlEncode(Text) + "</textarea>";
        }
    }

    public class WebCheckBox : AComponent
    {
        public override string Html(StreamContext Trans)
        {
            return "<input type=\"checkbox\" name=\"" + Name + "\" value=\"Y\"" + (Text == "Y" ? " checked" : "") + (Editable ? "" : " disabled") + ">";
        }
    }

    public class WebFloatBox : AComponent
    {
        public override string Html(StreamContext Trans)
        {
            return Input("number", " step=\"any\"" + (Editable ? "" : " readonly"));
        }
    }

    public class WebHideBox : AComponent
    {
        public override string Html(StreamContext Trans) { return Input("hidden", ""); }
    }

    public class WebCaption : AComponent
    {
    }

    /// <summary>A choice among options, each a value and its caption.</summary>
    public class WebOption : AComponent
    {
        public VContexts Option = new VContexts();
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";

        public void Add(string value, string caption) { Option[value] = caption; }

        public override string Html(StreamContext Trans)
        {
            if (STATUS_CODE == "HIDDEN")
                return "<input type=\"hidden\" name=\"" + Name + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text != "" ? Text : Option.Keys.FirstOrDefault() ?? "") + "\">";
            StringBuilder html = new StringBuilder("<select name=\"" + Name + "\"" + (Editable || STATUS_CODE == "VIEW" ? "" : " disabled") + ">");
            foreach (KeyValuePair<string, string> option in Option)
                html.Append("<option value=\"" + HttpUtility.HtmlAttributeEncode(option.Key) + "\"" + (option.Key == Text ? " selected" : "") + ">"
                    + HttpUtility.HtmlEncode(option.Value) + "</option>");
            return html.Append("</select>").ToString();
        }
    }

    /// <summary>The option lists of ZZOPTION.</summary>
    public class XOption : BLogic
    {
        public string UID_CODE = "";
        public string OPT_CODE = "";
        public VContexts Option;

        public void Process()
        {
            Option = new VContexts();
            foreach (DataRow objRow in Trans.Select("SELECT OPT_VALUE, OPT_NAME01 FROM ZZOPTION WHERE OPT_CODE = @p0 ORDER BY ORDINAL", OPT_CODE).Rows)
                Option[(string)objRow[0]] = (string)objRow[1];
        }
    }

    /// <summary>The field dependencies of ZZDEPEND set up for a screen.</summary>
    public class XDepend : BLogic
    {
        public string UID_CODE = "";
        public List<VContexts> Depends = new List<VContexts>();

        public void Process()
        {
            Depends = VContexts.All(Trans.Select("SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE));
        }
    }

    /// <summary>The lookup bar: a column choice (XWebOption) and a text.</summary>
    public class WebLookup : BLogic
    {
        public string UGET_CODE = "";
        public string DbName = "";
        public string Text = "";
        public WebOption XWebOption;
    }

    public class WebBTNS : List<string[]>
    {
        public void Add(string BTN_CODE, string BTN_NAME01) { Add(new string[] { BTN_CODE, BTN_NAME01 }); }
    }

    public class dbToolbar : ZZBTNS
    {
    }

    /// <summary>The form: its controls in Index order, then those shown only to users with the SECURITY_CODE right.</summary>
    public class XForm
    {
        public string UID_CODE = "";
        public string DbName = "";
        public List<AComponent> Objects = new List<AComponent>();
        public List<AComponent> AuthObjects = new List<AComponent>();
        public List<VContexts> Depends = new List<VContexts>();

        public void AddObject(AComponent oAComponent) { Objects.Add(oAComponent); }

        public void AuthObject(AComponent oAComponent) { AuthObjects.Add(oAComponent); }

        public void AddXDepend(List<VContexts> Depends) { this.Depends.AddRange(Depends); }

        public string Html()
        {
            StreamContext Trans = new StreamContext(DbName);
            StringBuilder hidden = new StringBuilder();
            StringBuilder html = new StringBuilder("<table class=\"form\"><tr>");
            foreach (AComponent oAComponent in Objects.OrderBy(o => o.Index).Concat(AuthObjects))
            {
                if (oAComponent.STATUS_CODE == "HIDDEN" || oAComponent is WebHideBox)
                {
                    hidden.Append(oAComponent.Html(Trans));
                    continue;
                }
                if (oAComponent.NEW_LINE)
                    html.Append("</tr><tr>");
                html.Append("<th>" + HttpUtility.HtmlEncode(oAComponent.Caption) + (oAComponent.Compulsory ? " *" : "") + "</th><td colspan=\""
                    + (oAComponent.COLSPAN * 2 - 1) + "\">" + oAComponent.Html(Trans) + "</td>");
            }
            return hidden.Append(html).Append("</tr></table>").ToString();
        }
    }

    /// <summary>The grid: the rows of a stored query, PageSize to a page, each linking back to the page by its key.</summary>
    public class WebCellsPanel : BLogic
    {
        public string ZZMUKI_EDITION = "";
        public string Name = "";
        public string UID_CODE = "";
        public string USQL_CODE = "";
        public string STATUS_CODE = "";
        public bool IsRender;
        public string DbName = "";
        public int PageSize = 15;
        public bool WxfLook_Up;
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public string ZZEventArgs = "";
        public string Pointer_Value = "";
        private List<string[]> Clauses = new List<string[]>();
        private HttpRequest Request;
        private int iPage;
        private ZZQLite objZZQLite;
        private List<object[]> Rows = new List<object[]>();
        private bool bMore;

        public void OnInit(HttpContext objHttpContext)
        {
            Request = objHttpContext.Request;
            int.TryParse(Request[Name + "_PAGE"], out iPage);
        }

        /// <summary>The page shown, counted from 0.</summary>
        public string VIEW_STATUS
        {
            get { return iPage.ToString(); }
        }

        public void AddXWhereClause(string kind, string column, string value)
        {
            Clauses.Add(new string[] { kind, column, value });
        }

        public void Process()
        {
            ZZSQLStatement objZZSQLStatement = new ZZSQLStatement();
            objZZSQLStatement.Trans = Trans;
            objZZSQLStatement.Process(USQL_CODE);
            objZZQLite = objZZSQLStatement.oZZQLite;
            foreach (string[] clause in Clauses)
                objZZQLite.AddXWhereClause(clause[0], clause[1], clause[2]);
            objZZQLite.Make();
            QueryRows sqlReader = new QueryRows(Trans);
            sqlReader.CommandText = objZZQLite.SQLStatement;
            sqlReader.Open();
            for (int i = 0; !sqlReader.EOF && i < (iPage + 1) * PageSize + 1; i++, sqlReader.MoveNext())
            {
                if (i < iPage * PageSize)
                    continue;
                object[] values = new object[objZZQLite.AttributeMappings.Count];
                for (int j = 0; j < values.Length; j++)
                    values[j] = sqlReader[j];
                Rows.Add(values);
            }
            sqlReader.Close();
            bMore = Rows.Count > PageSize;
            if (bMore)
                Rows.RemoveAt(PageSize);
        }

        public string Html(ZZCaptions objCaptions)
        {
            XConvert objConvert = new XConvert();
            ZZCOLUMN objZZCOLUMN = new ZZCOLUMN();
            objZZCOLUMN.Trans = Trans;
            string link = Request.Path + "?ZZLiveBlock=" + HttpUtility.UrlEncode(Request["ZZLiveBlock"] ?? "");
            StringBuilder html = new StringBuilder("<table class=\"grid\"><tr>");
            foreach (AttributeMapping objAttribute in objZZQLite.AttributeMappings)
                html.Append("<th>" + HttpUtility.HtmlEncode(objCaptions.Caption(UID_CODE, "lbl_" + objAttribute.Name)) + "</th>");
            html.Append("</tr>");
            foreach (object[] values in Rows)
            {
                StringBuilder cells = new StringBuilder();
                string key = "";
                for (int j = 0; j < values.Length; j++)
                {
                    AttributeMapping objAttribute = objZZQLite.AttributeMappings[j];
                    string text = HttpUtility.HtmlEncode(objConvert.ToString(values[j]));
                    objZZCOLUMN.getDefault(objAttribute.TableName, objAttribute.ColumnName);
                    if (objZZCOLUMN.PK_COLUMN_BIT && key == "")
                    {
                        key = ZZGeneral.Base64Encoder(objAttribute.ColumnName + "=" + values[j]);
                        text = "<a href=\"" + link + "&amp;lnk_" + objAttribute.TableName + "_" + objAttribute.ColumnName + "="
                            + HttpUtility.UrlEncode(Convert.ToString(values[j])) + "\">" + text + "</a>";
                    }
                    cells.Append("<td>" + text + "</td>");
                }
                html.Append("<tr" + (key != "" && key == Pointer_Value ? " class=\"selected\"" : "") + ">" + cells + "</tr>");
            }
            html.Append("</table>");
            if (iPage > 0)
                html.Append("<a href=\"" + link + "&amp;" + Name + "_PAGE=" + (iPage - 1) + "\">&lt;&lt;</a> ");
            if (bMore)
                html.Append("<a href=\"" + link + "&amp;" + Name + "_PAGE=" + (iPage + 1) + "\">&gt;&gt;</a>");
            return html.ToString();
        }
    }

    /// <summary>The screen's window: puts the posted values into its controls and writes the whole page.</summary>
    public class Window : BLogic
    {
        public string LOGON_LANG = "";
        public string DbName = "";
        public string UID_CODE = "";
        public string Template = "";
        public string VIEW_STATUS_CODE = "";
        public string VIEW_STAGEU_CODE = "";
        public XStatus WindowsStatus;
        public List<LogisticException> Exceptions = new List<LogisticException>();
        private WebPanels Panels;
        private WebLookup Lookup;
        private XForm Form;
        private WebCellsPanel Grid;
        private WebBTNS Buttons = new WebBTNS();
        private HttpRequest Request;

        public void AddPanels(WebPanels Panels) { this.Panels = Panels; }

        public void AddLookUp(WebLookup Lookup) { this.Lookup = Lookup; }

        public void AddWebForm(XForm Form) { this.Form = Form; }

        public void AddWxfPanel(WebCellsPanel Grid) { this.Grid = Grid; }

        public void AddToolBar(WebBTNS Buttons) { this.Buttons.AddRange(Buttons); }

        /// <summary>Puts each posted value into its control; the any-column choice of the lookup bar is kept in the request's Items for the page.</summary>
        public void OnInit(HttpContext objHttpContext)
        {
            Request = objHttpContext.Request;
            foreach (AComponent oAComponent in Form.Objects.Concat(Form.AuthObjects))
                oAComponent.Text = Request[oAComponent.Name] ?? oAComponent.Text;
            Lookup.Text = Request["Txt_Quick_Data"] ?? "";
            Lookup.XWebOption.Text = Request[Lookup.XWebOption.Name] ?? "";
            objHttpContext.Items["ZZLOOKUP_ANY_COLUMN"] = string.Join(";", Lookup.XWebOption.Option.Keys.Where(k => k != "ZZLOOKUP_ANY_COLUMN"));
        }

        public void Render(HtmlTextWriter objTextWriter)
        {
            ZZCaptions objCaptions = new ZZCaptions();
            objCaptions.DbName = DbName;
            objCaptions.LoadCaption();
            StringBuilder html = new StringBuilder("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>"
                + HttpUtility.HtmlEncode(objCaptions.Caption(UID_CODE, "lbl_" + UID_CODE)) + "</title>"
                + "<style>.error{color:#b00}.grid td,.grid th{border:1px solid #ccc;padding:2px 6px}.selected{background:#ffd}th{text-align:left}input[readonly]{background:#eee}</style></head><body>"
                + "<form method=\"post\" action=\"" + Request.Path + "\"><input type=\"hidden\" name=\"IsPostBack\" value=\"1\">");
            foreach (string key in new string[] { "ZZLiveBlock", "LOGON_LANG", "ZZEventOpts", "ZZEventStage", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "ZZXUID_CODE", "ZZUSQL_CODE" })
                html.Append("<input type=\"hidden\" name=\"" + key + "\" value=\"" + HttpUtility.HtmlAttributeEncode(WindowsStatus[key]) + "\">");
            html.Append("<div class=\"toolbar\">");
            foreach (string[] button in Buttons)
                html.Append("<button type=\"submit\" name=\"ZZEventStatus\" value=\"" + button[0] + "\">" + HttpUtility.HtmlEncode(button[1]) + "</button> ");
            html.Append("</div>");
            foreach (LogisticException objException in Exceptions)
                html.Append("<p class=\"error\">" + HttpUtility.HtmlEncode(objCaptions.Caption(UID_CODE, "lbl_" + objException.FIELD_NAME) + ": "
                    + objCaptions.Caption(objException.ERROR_CODE) + " " + objException.ERROR_DATA) + "</p>");
            html.Append("<div class=\"lookup\">" + Lookup.XWebOption.Html(Trans) + " <input type=\"text\" name=\"Txt_Quick_Data\" value=\""
                + HttpUtility.HtmlAttributeEncode(Lookup.Text) + "\"> <button type=\"submit\" name=\"ZZEventStatus\" value=\"LOOKUP\">"
                + HttpUtility.HtmlEncode(objCaptions.Caption("lbl_LOOKUP")) + "</button></div>");
            html.Append(Form.Html());
            if (Grid != null)
                html.Append(Grid.Html(objCaptions));
            objTextWriter.Write(html.Append("</form></body></html>").ToString());
        }
    }
}
