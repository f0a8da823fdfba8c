/*
 * Master page code-behind that declares the form, the head area and three content placeholders
 * that content pages fill. Its Page_Load does nothing.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace CustomerPortal_NewBS4
{
    public class Site : System.Web.UI.MasterPage
    {
        protected System.Web.UI.WebControls.ContentPlaceHolder head;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
        protected System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder3;

        protected void Page_Load(object sender, EventArgs e)
        {
            

        }

        
    }
}
