// Stand-in for ClickOnce's ApplicationDeployment (System.Deployment.Application) off Windows, where
// Mono's System.Deployment.dll holds no such type. An application is network-deployed when ClickOnce
// started it, its domain then carrying ClickOnce's activation context; a program started otherwise
// (always so here, where no ClickOnce host runs) is not, and CurrentDeployment throws
// InvalidDeploymentException as the real one does.
using System.IO;
using System.Text.RegularExpressions;

namespace System.Deployment.Application
{
    public sealed class ApplicationDeployment
    {
        private static ApplicationDeployment current;
        private readonly ActivationContext context;
        private bool? isFirstRun;

        private ApplicationDeployment(ActivationContext context)
        {
            this.context = context;
        }

        /// <summary>ClickOnce started this application.</summary>
        public static bool IsNetworkDeployed
        {
            get { return AppDomain.CurrentDomain.ActivationContext != null; }
        }

        /// <summary>The deployment ClickOnce started this application from.</summary>
        public static ApplicationDeployment CurrentDeployment
        {
            get
            {
                var context = AppDomain.CurrentDomain.ActivationContext;
                if (context == null)
                    throw new InvalidDeploymentException("Application identity is not set.");
                return current ?? (current = new ApplicationDeployment(context));
            }
        }

        /// <summary>The deployment's version: the first Version of its identity.</summary>
        public Version CurrentVersion
        {
            get { return new Version(Regex.Match(context.Identity.FullName, @"Version=([0-9.]+)").Groups[1].Value); }
        }

        /// <summary>
        /// This version runs for the first time on this computer (for the whole process). ClickOnce
        /// keeps what has run in its store; here the version last run is kept in a file named after
        /// the deployment, under the user's local application data.
        /// </summary>
        public bool IsFirstRun
        {
            get
            {
                if (isFirstRun == null)
                {
                    var file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                        "Apps", "2.0", Uri.EscapeDataString(context.Identity.FullName.Split(',')[0]));
                    var version = CurrentVersion.ToString();
                    isFirstRun = !File.Exists(file) || File.ReadAllText(file) != version;
                    Directory.CreateDirectory(Path.GetDirectoryName(file));
                    File.WriteAllText(file, version);
                }
                return isFirstRun.Value;
            }
        }
    }
}
