/*
 * Starts the program: it gets database settings, shows the login dialog and runs the main form.
 */
using System;
using LabScheduler.BusinessLogicLayer;
using System.Windows.Forms;

namespace LabScheduler
{
	class Starter
	{
		[STAThread]
		static void  Main() 
		{
			DatabaseSettingsBL dbSettingBl = new DatabaseSettingsBL();
			// The settings dialog opens when no settings are stored or the stored ones fail the
			// connection check.
			if (!dbSettingBl.ExistsDatabaseSettings() || !dbSettingBl.CheckConnection()) 
			{
				DbSettingForm dbSettingForm = new DbSettingForm();
				dbSettingForm.ShowDialog();
			}
			
			Settings.LoadSettings();
			Application.EnableVisualStyles();
			LoginForm loginForm = new LoginForm();
			DialogResult result = loginForm.ShowDialog();
			
			// Any result other than OK, such as closing the login dialog, ends the program without
			// running the main form.
			if (result == DialogResult.OK)
			{
				Application.Run(StartForm.Instance);
			}         
		}
	}
}
