/*
 * Page class whose Page_Load is empty, so loading it runs no server-side logic of its own.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;

    public class office_error : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
