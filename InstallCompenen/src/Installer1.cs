using System;
using System.Configuration.Install;
using System.ComponentModel;
using System.Diagnostics;



namespace InstallCompenen
{
	/// <summary>
	/// Summary description for Installer1.
	/// </summary>
	[RunInstaller(true)]
	public class Installer1 : System.Configuration.Install.Installer
	{
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public Installer1()
		{
			// This call is required by the Designer.
			InitializeComponent();
		}

		public static void Main( )
		{

		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{  
			this.AfterInstall += new System.Configuration.Install.InstallEventHandler(this.Installer1_AfterInstall);

}
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();

			base.Dispose( disposing );
		}

		/// <summary>
		/// Runs after the install phase, so the files are already copied before the program is
		/// started.
		/// </summary>
		private void Installer1_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
            System.Reflection.Assembly _Assembly;
            //存储安装文件夹的位置 
            string _Path;
            // This installer's own assembly sits in the install folder, so its location gives that
            // folder.
            _Assembly = System.Reflection.Assembly.GetExecutingAssembly();
            // Cuts at the last backslash, e.g. "C:\App\Setup.dll" becomes "C:\App\".
            _Path = _Assembly.Location.Remove(_Assembly.Location.LastIndexOf("\\"))+"\\";
            // Starts the program without waiting for it to exit.
            System.Diagnostics.Process.Start(_Path + "\\dslks.exe");
        }

	}
}
