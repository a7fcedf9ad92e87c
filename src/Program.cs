/*
 * Runs the WPF application inside the Visual Basic application framework to get single-instance
 * behavior. OnStartup builds and runs the application, blocking until it exits.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Microsoft.VisualBasic.ApplicationServices;
namespace App {
	/// <summary>
	/// ApplicationBase
	/// </summary>
	public class ApplicationHost : Microsoft.VisualBasic.ApplicationServices.WindowsFormsApplicationBase {
		
		private MainApplication MyApp;
		
		public ApplicationHost() {
			this. IsSingleInstance = true;
		}
		
		/// <summary>
		/// OnStartup
		/// </summary>
		protected override bool OnStartup(Microsoft.VisualBasic.ApplicationServices.StartupEventArgs eventArgs) {
			MyApp = new MainApplication();
			MyApp.InitializeComponent();
			MyApp.Run();
			// Returning false stops the base framework from running its own startup and message
			// loop after the WPF application has ended.
			return false;
		}
		
		/// <summary>
		/// OnStartupNextInstance
		/// </summary>
		protected override void OnStartupNextInstance(Microsoft.VisualBasic.ApplicationServices.StartupNextInstanceEventArgs eventArgs) {
			// Later launches are handed to the base handler; they do not open another application.
			base.OnStartupNextInstance(eventArgs);
		}
	}
}
