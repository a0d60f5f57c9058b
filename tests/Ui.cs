using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SOLMEREN.B2I.CommonLib;
using SOLMEREN.B2I.CommonLib.UIComponents;

namespace SOLMEREN.B2I.Tests
{
    /// <summary>
    /// Drives the program as a person does: signs in as Program does, opens the main window,
    /// opens or creates nodes, clicks buttons, and closes the message boxes the windows show.
    /// </summary>
    internal static class Ui
    {
        public static MainForm Start(string userID)
        {
            return Start(Program.SignIn(userID));
        }

        public static MainForm Start(User user)
        {
            MainForm main = new MainForm(user);
            main.Show();
            return main;
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            // Searches every nested control. If no control has the name, [0] throws, and the cast
            // throws if the control found is of another type.
            return (T)form.Controls.Find(name, true)[0];
        }

        public static ChildForm Open(MainForm main, string nodeID)
        {
            main.OpenNode(main.GetB2ITreeNode(nodeID));
            // Returns whichever child window is active after the open. It is null if the open
            // showed a message instead of a window.
            return (ChildForm)main.ActiveMdiChild;
        }

        public static ChildForm New(MainForm main, string parentNodeID)
        {
            main.NewItem(main.GetB2ITreeNode(parentNodeID));
            return (ChildForm)main.ActiveMdiChild;
        }

        /// <summary>Clicks 保存 on the main window; returns the texts of the message boxes shown meanwhile.</summary>
        public static List<string> Save(MainForm main)
        {
            // Saves through the main window's toolbar button, not a button on the child form,
            // because the main window's save handler runs the checks.
            return Messages(() => Find<ToolStrip>(main, "toolStrip").Items["btnSave"].PerformClick());
        }

        public static List<string> Click(Control form, string buttonName)
        {
            return Messages(() => Find<Button>(form, buttonName).PerformClick());
        }

        /// <summary>Runs the action; a timer closes each message box it opens and keeps its text.</summary>
        public static List<string> Messages(Action action)
        {
            List<string> texts = new List<string>();
            // This is the Windows Forms timer, so its ticks run on the UI thread. They run inside
            // the message loop of the modal box that action is blocked in.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // Boxes are found by type name, and their text is read from a private field.
                // Renaming either makes GetField return null and the tick throw. ToList is needed
                // because closing a box changes OpenForms while it is being looked through.
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    texts.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box));
                    box.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing stops the timer, so message boxes shown after the action stay open.
                timer.Dispose();
            }
            return texts;
        }
    }
}
