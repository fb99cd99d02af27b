using System;
using System.Windows.Forms;

namespace NewCustomerApplication
{
	static class Program
	{
		/// <summary>
		/// Configures logging from the application's config file and the stored level, runs the first-run import and
		/// the data-folder check, restores the temperature unit and runs the main window, which opens a
		/// trip file given as the first argument once it is shown.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			log4net.Config.XmlConfigurator.Configure();
			Options.ApplyStoredLogLevel();
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			if (Tools.Migrator.CheckFirstTime() && Tools.Migrator.Import())
				Tools.Registry.Registry.SetValue(Tools.Settings.SettingsKeys.isFirstTime, "Y");
			if (!Tools.Migrator.CheckDataFolder())
				Tools.Migrator.MoveToDefault();
			CustomerClasses.Domain.Temperatures.Temperature.ChangeState(Tools.Settings.Settings.TemperatureState);
			MainForm mainForm = new MainForm();
			if (args.Length > 0)
				mainForm.Shown += delegate { mainForm.OpenFile(string.Join(" ", args)); };
			Application.Run(mainForm);
		}
	}
}
