using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Castle.DynamicProxy;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models;

namespace RPPMAN.Tests.Online
{
    /// <summary>
    /// Runs the OQS stand-in (stubs/OQS, built beside the tests) on fresh temp folders with a copy
    /// of its sample register, and points the program's config at them: a new install's
    /// RPPCFG.txt (or a copy of a given data folder's files, when the test needs its databases and
    /// masters) in a temp data directory, with the link folders and the pharmacy code added. The licence file
    /// (config.xml) the code reads for the signing module's organization is a customer's signed
    /// one, which a test has not: Config answers what the code answers without a licence.
    /// </summary>
    sealed class OqsStub : IDisposable
    {
        readonly string root;
        readonly Process process;
        readonly object dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory");

        public string RequestFolder { get; }
        public string ResultFolder { get; }
        public IConfig Config { get; }

        public OqsStub(string dataFolder = null)
        {
            root = Path.Combine(Path.GetTempPath(), "rppman-oqs-" + Guid.NewGuid().ToString("N"));
            RequestFolder = Path.Combine(root, "request");
            ResultFolder = Path.Combine(root, "result");
            Directory.CreateDirectory(RequestFolder);
            Directory.CreateDirectory(ResultFolder);
            var here = AppDomain.CurrentDomain.BaseDirectory;
            File.Copy(Path.Combine(here, "register.xml"), Path.Combine(root, "register.xml"));

            process = Process.Start(new ProcessStartInfo("mono",
                $"\"{Path.Combine(here, "OQS.exe")}\" --data \"{Path.Combine(root, "register.xml")}\" --request \"{RequestFolder}\" --result \"{ResultFolder}\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            process.OutputDataReceived += (s, e) => { };
            process.BeginOutputReadLine();

            if (dataFolder == null)
                File.Copy(Path.Combine(here, "RPPCFG.txt"), Path.Combine(root, "RPPCFG.txt"));
            else
            {
                foreach (var file in Directory.GetFiles(dataFolder))
                    File.Copy(file, Path.Combine(root, Path.GetFileName(file)));
            }
            File.AppendAllText(Path.Combine(root, "RPPCFG.txt"),
                "\r\nKENcode = 13\r\n" +
                "YKKCODE = 1234567\r\n" +
                "資格確認_連携使用 = 1\r\n" +
                $"資格確認_連携要求Folder = {RequestFolder}\r\n" +
                $"資格確認_連携結果Folder = {ResultFolder}\r\n",
                Encoding.GetEncoding("Shift_JIS"));
            AppDomain.CurrentDomain.SetData("DataDirectory", root + Path.DirectorySeparatorChar);
            Config = new ProxyGenerator().CreateInterfaceProxyWithTarget<IConfig>(new RPPCFG(), new NoLicence());
        }

        public void Dispose()
        {
            try
            {
                process.StandardInput.WriteLine("quit");
                if (!process.WaitForExit(5000))
                    process.Kill();
            }
            finally
            {
                AppDomain.CurrentDomain.SetData("DataDirectory", dataDirectory);
                process.Dispose();
                Directory.Delete(root, true);
            }
        }

        private sealed class NoLicence : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == "get_ModuleOrganization")
                {
                    var config = (IConfig)invocation.InvocationTarget;
                    invocation.ReturnValue = string.Format("{0:00}4{1}", (int)config.都道府県, config.YkkCode);
                    return;
                }
                invocation.Proceed();
            }
        }
    }
}
