/*
 * Wraps message boxes for errors, information and yes/no questions, each with a fixed caption.
 * Error lists and exceptions are turned into one text and passed on to the string overload.
 */
using System;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using LabScheduler.UI;
using LabScheduler.BusinessLogicLayer;

namespace LabScheduler
{
	internal class UIHelper
	{
		#region Constructor

		public UIHelper() 
		{
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// Builds one line per error, starting with a dash and ending with a newline. An empty
		/// collection still shows an empty error box.
		/// </summary>
		public static void ShowError(ErrorBLCollection errors) 
		{
			string errorMsg = string.Empty;
			foreach (ErrorBL err in errors) 
			{
				errorMsg += "- " + err.Message + "\n";
			}
			ShowError(errorMsg);
		}
		
		public static void ShowError(Exception ex) 
		{
			ShowError("Unexpected error has appeared: " + ex.Message);
		}
		
		public static void ShowError(string errorMessage) 
		{
			MessageBox.Show(errorMessage
				, "Technology and Media Scheduler Error:"
				, MessageBoxButtons.OK 
				, MessageBoxIcon.Error);
		}
			
		public static void ShowInfo(string info) 
		{
			MessageBox.Show(info
				, "Technology and Media Scheduler Info:"
				, MessageBoxButtons.OK
				, MessageBoxIcon.Information);
		}

		/// <summary>
		/// Returns Yes or No, so callers can branch on the user's confirmation.
		/// </summary>
		public static DialogResult ShowQuestion(string message) 
		{
			return MessageBox.Show(message, "Lab Scheduler"
				, MessageBoxButtons.YesNo
				, MessageBoxIcon.Question);
		}

		#endregion
	}
}
