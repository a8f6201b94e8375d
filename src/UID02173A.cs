/*
 * Handles each request by building the view from the HTTP context and copying its live block,
 * logon id and a database context for its DbName into the model. It then turns the view's event
 * status into one model call and renders the view with the returned entity and its exceptions. A
 * search that produces a result table writes that table as XML and renders no view.
 */
using System;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;

using Dot.StreamObject;

using Ixlelin.Framework.Business;

namespace Ixlelin.UserPanel
{
    /// <summary>
    /// The page that starts the to-do screen: for each request it joins the view UID02173AV to the
    /// business logic UID02173AM by the posted ZZEventStatus, then renders the view.
    /// </summary>
    public class UID02173A : Page
    {
        /// <summary>
        /// Base.Render is not called, so the page's own control tree is never written; all output
        /// comes from Process.
        /// </summary>
        protected override void Render(HtmlTextWriter objTextWriter)
        {
            Process(Context, objTextWriter);
        }

        public static void Process(HttpContext objHttpContext, HtmlTextWriter objTextWriter)
        {
            UID02173AV objView = new UID02173AV();
            // The view must be initialized and filled before its ZZLiveBlock, ZZLOGON_ID and
            // DbName are read below.
            objView.OnInit(objHttpContext);
            objView.setValue();

            UID02173AM objModel = new UID02173AM();
            objModel.ZZLiveBlock = objView.ZZLiveBlock;
            objModel.ZZLOGON_ID = objView.ZZLOGON_ID;
            objModel.Trans = new StreamContext(objView.DbName);
            // Initialize runs only after the live block, logon id and Trans have been assigned.
            objModel.Initialize();

            // ZZEventArgs holds the event's pairs as a query string: T1=...&V1=... or LOOKUP_COLUMN_NAME=...&LOOKUP_DATA=...
            XEventArgs objXEventArgs = new XEventArgs();
            objXEventArgs.UDEF_CODE = objView.ZZEventStatus;
            // For example, "T1=a&V1=b" gives keys T1 and V1; a key that repeats yields its values
            // joined with commas.
            NameValueCollection objPairs = HttpUtility.ParseQueryString(objView.ZZEventArgs);
            foreach (string key in objPairs.AllKeys)
                objXEventArgs.Data[key] = objPairs[key];

            UID02173AE objEntity = objView.Entity;
            switch (objView.ZZEventStatus)
            {
                case "ADDNEW":
                    objEntity = objModel.AddNew(objEntity);
                    break;
                case "UPDATE":
                    objEntity = objModel.Update(objEntity);
                    break;
                case "DELETE":
                    objEntity = objModel.Delete(objEntity);
                    break;
                // Default receives a fresh entity, so anything posted with "New" is dropped.
                case "New":
                    objEntity = objModel.Default(new UID02173AE());
                    break;
                case "UserDefine":
                    objXEventArgs.METHOD_CODE = objView.ZZEventOpts;
                    objEntity = objModel.UserDefine(objXEventArgs, objEntity);
                    break;
                case "Search":
                    // The search is capped at 10 results.
                    objXEventArgs.Top = 10;
                    objEntity = objModel.Search(objXEventArgs, objEntity);
                    // When the model returns a result table, the response becomes XML and the
                    // method returns before the view is filled or rendered.
                    if (objEntity.Wxf != null)
                    {
                        objHttpContext.Response.ContentType = "text/xml";
                        objEntity.Wxf.WriteXml(objTextWriter);
                        return;
                    }
                    break;
                default:
                    // Any other status, including an empty one, retrieves. For LOOKUP with no
                    // posted column, the column comes from ZZWebOption, or from the context item
                    // ZZLOOKUP_ANY_COLUMN when the option names it, and the data from ZZLookup.
                    if (objView.ZZEventStatus == "LOOKUP" && objXEventArgs.Data["LOOKUP_COLUMN_NAME"] == "")
                    {
                        objXEventArgs.Data["LOOKUP_COLUMN_NAME"] = objView.ZZWebOption == "ZZLOOKUP_ANY_COLUMN"
                            ? (string)objHttpContext.Items["ZZLOOKUP_ANY_COLUMN"] : objView.ZZWebOption;
                        objXEventArgs.Data["LOOKUP_DATA"] = objView.ZZLookup;
                    }
                    objEntity = objModel.Retrieves(objXEventArgs, objEntity);
                    break;
            }

            // The view gets the entity and its exceptions before getValue, so they are in place
            // when it renders.
            objView.Entity = objEntity;
            objView.Exceptions = objEntity.Exceptions;
            objView.getValue();
            objView.Render(objTextWriter);
        }
    }
}
