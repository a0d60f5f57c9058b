/*
 * Base for the MDI item forms: holds the main form, node id, signed-in user and new-item flag
 * passed in by MainForm, and checks how long ago the user logged in.
 */
using System;
using System.Configuration;
using System.Windows.Forms;

namespace SOLMEREN.B2I.CommonLib.UIComponents
{
    /// <summary>
    /// 子窗体基类
    /// </summary>
    public class ChildForm : Form
    {
        protected IMainForm iMainForm;
        protected internal string nodeID;
        protected User user;
        protected bool isNew;
        /// <summary>新建项目已保存</summary>
        protected bool newSign;
        /// <summary>窗体无效，不显示</summary>
        protected internal bool isInvalid;

        public ChildForm()
        {
        }

        public ChildForm(IMainForm iMainForm, string nodeID, User user, bool isNew)
        {
            this.iMainForm = iMainForm;
            this.nodeID = nodeID;
            this.user = user;
            this.isNew = isNew;
        }

        public bool IsNew
        {
            get { return isNew; }
        }

        public string TabText { get; set; }

        /// <summary>
        /// Returns 0, the failure value of IChildForm.Save; derived forms replace it.
        /// </summary>
        public virtual int Save(object item)
        {
            return 0;
        }

        /// <summary>
        /// 检查登录是否超时
        /// </summary>
        protected bool CheckTime()
        {
            // SessionMinutes is parsed on each call, and a missing or non-numeric value throws;
            // with 30 minutes and a login at 09:00, a call at 09:31 shows the message and returns
            // false.
            double minutes = double.Parse(ConfigurationManager.AppSettings["SessionMinutes"]);
            if (DateTime.Now - user.LoginTime > TimeSpan.FromMinutes(minutes))
            {
                MessageBox.Show("登录已超时，请重新登录！");
                return false;
            }
            return true;
        }
    }
}
