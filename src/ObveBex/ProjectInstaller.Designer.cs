using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;

namespace ObveBex
{
    [RunInstaller(true)]
    public class ProjectInstaller : Installer
    {
        public ProjectInstaller()
        {
            InitializeComponent();
        }

        private IContainer components;
        private ServiceProcessInstaller serviceProcessInstaller;
        private ServiceInstaller serviceInstaller;

        /// <summary>
        /// Rensa alla resurser som används.
        /// </summary>
        /// <param name="disposing">sant om hanterade resurser ska rensas; annars falskt.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Komponent Designer genererad kod

        /// <summary>
        /// Kompilatorstyrd metod för att använda innehållet i denna metod med vilken utförarredigeraren ska redigera koden.
        /// </summary>
        private void InitializeComponent()
        {
            this.serviceProcessInstaller = new System.ServiceProcess.ServiceProcessInstaller();
            this.serviceInstaller = new System.ServiceProcess.ServiceInstaller();
            // 
            // serviceProcessInstaller
            // 
            this.serviceProcessInstaller.Password = null;
            this.serviceProcessInstaller.Username = null;
            // 
            // serviceInstaller
            // 
            this.serviceInstaller.Description = "Connector service for Visma Administration";
            this.serviceInstaller.DisplayName = "ObveBex";
            this.serviceInstaller.ServiceName = "ObveBex";
            this.serviceInstaller.StartType = System.ServiceProcess.ServiceStartMode.Automatic;
            // 
            // ProjectInstaller
            // 
            this.Installers.AddRange(new System.Configuration.Install.Installer[] {
            this.serviceProcessInstaller,
            this.serviceInstaller});

        }

        #endregion
    }
}
