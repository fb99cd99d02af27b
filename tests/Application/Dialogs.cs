using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
	/// <summary>
	/// Answers the windows a job opens while it runs on the test's thread: a timer inside the modal
	/// loop hands each newly shown form once to the answer (the main window and the "please wait"
	/// popup excepted), and keeps the text of every message box.
	/// </summary>
	public sealed class Dialogs : IDisposable
	{
		static readonly Type MessageBoxForm = typeof(Form).Assembly.GetType("System.Windows.Forms.MessageBox+MessageBoxForm");
		readonly Timer _timer = new Timer { Interval = 100 };
		readonly HashSet<Form> _seen = new HashSet<Form>();
		public readonly List<string> Messages = new List<string>();

		/// <summary>The answer gets each new form; message boxes not answered are closed with OK/Yes.</summary>
		public Dialogs(Action<Form> answer = null)
		{
			_timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
				{
					if (!form.Visible || _seen.Contains(form) || form is NewCustomerApplication.MainForm
						|| form is NewCustomerApplication.Controls.Messages.MessageForm)
						continue;
					_seen.Add(form);
					string text = MessageText(form);
					if (text != null)
						Messages.Add(text);
					if (answer != null)
						answer(form);
					if (text != null && form.Visible && form.DialogResult == DialogResult.None)
						form.DialogResult = MessageButtons(form) == MessageBoxButtons.YesNo ? DialogResult.Yes : DialogResult.OK;
				}
			};
			_timer.Start();
		}

		public static string MessageText(Form form)
		{
			return form.GetType() == MessageBoxForm ? (string)Field(form, "msgbox_text") : null;
		}

		static MessageBoxButtons MessageButtons(Form form)
		{
			return (MessageBoxButtons)Field(form, "msgbox_buttons");
		}

		/// <summary>A control of the form (designer fields are private) by its field name.</summary>
		public static T Field<T>(object form, string name)
		{
			return (T)Field(form, name);
		}

		static object Field(object owner, string name)
		{
			return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
		}

		public void Dispose()
		{
			_timer.Dispose();
		}
	}
}
