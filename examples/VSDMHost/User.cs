using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VSDMHost
{
    /// <summary>
    /// The user at the screen (the example is not interactive): answers each modal dialog the package opens, through the
    /// dialog's own controls, as a user would: the choices below by the dialog's type, else its default button.
    /// </summary>
    public static class User
    {
        /// <summary>What the user does in a dialog, by the dialog's type name (before clicking its default button).</summary>
        public static readonly Dictionary<string, Action<Form>> Choices = new Dictionary<string, Action<Form>>
        {
            // A third-party assembly that is not in the model: Ext.dll (App) "Create an assembly in the current model",
            // Vendor.Log.dll (Lib) "Create a new external component".
            { "ComponentSelectorDialog", f => Find<RadioButton>(f).First(r => r.Text.StartsWith(Find<TextBox>(f).First().Text == "Vendor.Log" ? "Create a new" : "Create an assembly")).Checked = true },
        };

        private static readonly HashSet<Form> answered = new HashSet<Form>();
        [ThreadStatic] private static Timer timer;

        public static void Start()
        {
            if (timer != null) return;
            timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && answered.Add(f)).ToList())
                {
                    Action<Form> choice;
                    if (Choices.TryGetValue(form.GetType().Name, out choice)) choice(form);
                    Console.WriteLine("[User] {0} ({1}): {2}", form.Text.Length > 0 ? form.Text : form.GetType().Name, Text(form), form.AcceptButton == null ? "closed" : ((Control)form.AcceptButton).Text);
                    if (form.AcceptButton != null) form.AcceptButton.PerformClick(); else form.Close();
                }
            };
            timer.Start();
        }

        /// <summary>What the dialog says (its labels; a message box's text).</summary>
        static string Text(Form form)
        {
            var text = form.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            return text != null ? (string)text.GetValue(form) : string.Join(" ", Find<Label>(form).Select(l => l.Text).Where(t => t.Length > 0)
                .Concat(Find<ListView>(form).Where(v => form.GetType().Namespace.StartsWith("ZalbeRia")).SelectMany(v => v.Items.Cast<ListViewItem>()).Select(i => string.Join(" ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()) + ";")));
        }

        public static IEnumerable<T> Find<T>(Control control) where T : Control
        {
            return control.Controls.Cast<Control>().SelectMany(c => (c is T ? new[] { (T)c } : new T[0]).Concat(Find<T>(c)));
        }
    }
}
