/*
 * Entry point of the desktop application. Main first handles a maintenance command line that
 * writes master data for a given folder and exits, then, unless started with --restart or under a
 * debugger, brings an already running instance to the front and exits, and only otherwise calls
 * Start. Start sets the data directory and Windows Forms rendering options, builds the
 * SimpleInjector container in Bootstrap, hands it to the CommunityToolkit Ioc locator and runs the
 * resolved App. RegisterFuncFactory registers a Func that creates a new instance per call, so
 * dialogs and view models can be created on demand rather than injected once.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Management;
using RPPMAN.Models;
using SimpleInjector;
using SimpleInjector.Diagnostics;
using SimpleInjector.Lifestyles;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views;
using CommunityToolkit.Mvvm.DependencyInjection;
using RPPMAN.Views.Input;
using RPPMAN.ViewModels.Input.患者選択;
using RPPMAN.Models.Nsips;
using RPPMAN.Factories;
using RPPMAN.Providers;
using RPPMAN.Models.PrescriptionProtocol;
using RPPMAN.ViewModels.電子処方せん;
using RPPMAN.Services;
using RPPMAN.ModelInterfaces;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Models.DispensingCSV;
using RPPMAN.Views.Input.薬学管理料;
using RPPMAN.ViewModels.Input.薬学管理料;

using CommunityToolkit.Mvvm.Messaging;

namespace RPPMAN
{
    public static class Program
    {
        /// <summary>
        /// Value passed to ShowWindow to show the other instance's window, restoring it if
        /// minimized.
        /// </summary>
        private const int SW_SHOWNORMAL = 1;

        [DllImport("User32.dll")]
        private static extern int ShowWindow(IntPtr hWnd, int nCmdShow);

        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(IntPtr hWnd);

        [STAThread]
        public static void Main()
        {
            var args = Environment.GetCommandLineArgs();

            // Expected form: exe --dump-master-timestamp <folder>; args[0] is the executable path,
            // so exactly three elements are needed, and Environment.Exit stops the process before
            // any startup below.
            if (args.Length == 3 && args[1] == "--dump-master-timestamp") {
                var dbFolder = args[2];
                Startup.CreateKaihiXml(dbFolder);
                Startup.DumpMasterTimestamp(dbFolder);
                Environment.Exit(0);
            }

            // 再起動時の2重起動回避
            if (args.Length <= 1 || args[1] != "--restart") {
                // 2重起動防止
                if (!Debugger.IsAttached) {
                    // Lists processes sharing this one's name; the first that is not this process
                    // gets its main window shown and focused, and then this process exits.
                    var currentProcess = Process.GetCurrentProcess();
                    var processes = Process.GetProcessesByName(currentProcess.ProcessName);
                    foreach (Process process in processes) {
                        if (process.Id == currentProcess.Id) {
                            continue;
                        }

                        // MainWindowHandle is zero when that process has no main window, in which
                        // case nothing is shown, yet this process still exits.
                        ShowWindow(process.MainWindowHandle, SW_SHOWNORMAL);
                        SetForegroundWindow(process.MainWindowHandle);
                        Environment.Exit(0);
                    }
                }
            }

            Start();
        }

        /// <summary>
        /// The part of Main that needs the WPF shell, kept in a method of its own so that Main,
        /// and with it the maintenance mode, runs where WPF cannot be loaded.
        /// </summary>
        private static void Start()
        {
            try {
                // The Personal folder is the user's Documents; the path passed ends in a backslash
                // and is set before Bootstrap resolves anything.
                Util.SetDataDirectory(Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\RPPCAL\");

                // These Windows Forms settings must be applied before any form is created, so they
                // come before Bootstrap.
                Application.EnableVisualStyles();
                ToolStripManager.RenderMode = ToolStripManagerRenderMode.System;
                Application.SetCompatibleTextRenderingDefault(false);

                RunApplication(Bootstrap());
            }
            catch (Exception e) {
                // Any failure while setting up or bootstrapping, including container resolution
                // errors, goes to App.ShowException.
                App.ShowException(e);
            }
        }

        /// <summary>
        /// Each call to the registered Func runs the producer, so the chosen lifestyle still
        /// applies: Transient, the default, yields a new instance per call.
        /// </summary>
        public static void RegisterFuncFactory<TService, TImpl>(this Container container,
                Lifestyle lifestyle = null)
            where TImpl : class, TService where TService : class
        {
            lifestyle = lifestyle ?? Lifestyle.Transient;

            var producer = lifestyle.CreateProducer<TService, TImpl>(container);
            // Only the disposable-transient warning is suppressed, and only for this registration;
            // each consumer then has to dispose the instances it creates.
            producer.Registration.SuppressDiagnosticWarning(DiagnosticType.DisposableTransientComponent,
                "インスタンスが必要になるたびに生成し、不要になったさいにDisposeしているため問題無し");
            // Consumers inject Func<TService> and call it to obtain an instance.
            container.RegisterInstance<Func<TService>>(producer.GetInstance);
        }

        private static App Bootstrap()
        {
            Container container = new Container();

            // Registrations marked Scoped below follow ThreadScopedLifestyle, so resolving them
            // needs an active thread scope, and SimpleInjector throws outside one.
            container.Options.DefaultScopedLifestyle = new SimpleInjector.Lifestyles.ThreadScopedLifestyle();
            // Lets GetInstance<App>() and GetInstance<ProgressWindow>() work without explicit
            // registrations for those classes.
            container.Options.ResolveUnregisteredConcreteTypes = true;
            // With automatic verification off, configuration is checked only by the explicit
            // Verify call further down.
            container.Options.EnableAutoVerification = false;

            // Every component shares the default weak-reference messenger, whose recipients can be
            // collected without unregistering.
            container.RegisterInstance<IMessenger>(WeakReferenceMessenger.Default);

            // --- 起動に基本的に必要なServices ---
            container.RegisterFuncFactory<MainWindow, MainWindow>();
            container.RegisterFuncFactory<MasterUpdater, MasterUpdater>();
            container.RegisterFuncFactory<PhotoUpdater, PhotoUpdater>();
            container.RegisterFuncFactory<RevisionsDownloader, RevisionsDownloader>();
            // Each resolve creates a ProgressWindow and returns its DataContext as the progress
            // sink; if the DataContext does not implement the interface, the as cast yields null.
            container.Register<IProgress<ProgressInfo>>(() => container.GetInstance<ProgressWindow>().DataContext as IProgress<ProgressInfo>);

            container.RegisterInstance<IConfig>(RPPCFG.Instance);
            container.RegisterFuncFactory<ConfigDialog, ConfigDialog>();
            // Scoped: one view model per thread scope, shared by everything resolved within that
            // scope; the dialog view models below follow the same pattern.
            container.Register<IConfigDialogViewModel, ConfigDialogViewModel>(Lifestyle.Scoped);
            // --- ここまで ---

            container.RegisterFuncFactory<I処方せん取込患者選択Dialog, 処方せん取込患者選択Dialog>();
            container.Register<I処方せん取込患者選択DialogViewModel, 処方せん取込患者選択DialogViewModel>(Lifestyle.Scoped);

            container.RegisterFuncFactory<I資格確認患者選択Dialog, 資格確認患者選択Dialog>();
            container.Register<I資格確認患者選択DialogViewModel, 資格確認患者選択DialogViewModel>(Lifestyle.Scoped);

            container.RegisterFuncFactory<I資格確認要求Dialog, 資格確認要求Dialog>();
            container.Register<I資格確認要求DialogViewModel, 資格確認要求DialogViewModel>(Lifestyle.Scoped);

            container.RegisterFuncFactory<I資格確認結果反映Dialog, 資格確認結果反映Dialog>();
            container.Register<I資格確認結果反映DialogViewModel, 資格確認結果反映DialogViewModel>(Lifestyle.Scoped);

            container.RegisterFuncFactory<I処方せん行編集Dialog, 処方せん行編集Dialog>();
            container.Register<I処方せん行編集DialogViewModel, 処方せん行編集DialogViewModel>(Lifestyle.Scoped);

            container.RegisterFuncFactory<I摘要行編集Dialog, 摘要行編集Dialog>();
            container.Register<I摘要行編集DialogViewModel, 摘要行編集DialogViewModel>(Lifestyle.Scoped);

            container.RegisterFuncFactory<処方せん取込Dialog, 処方せん取込Dialog>();
            // Registered without a lifestyle, so the container's default, Transient, applies.
            container.Register<ViewModels.Input.処方せん取込.I処方せん取込DialogViewModel, 
                                  ViewModels.Input.処方せん取込.処方せん取込DialogViewModel>();

            container.RegisterFuncFactory<I調剤行編集Dialog, 調剤行編集Dialog>();
            container.RegisterFuncFactory<I医薬品行編集Dialog, 医薬品行編集Dialog>();
            container.Register<ViewModels.Input.患者負担金額編集.I患者負担金額編集ViewModel, 
                                  ViewModels.Input.患者負担金額編集.患者負担金額編集ViewModel>();
            container.RegisterFuncFactory<患者負担金額編集Control, 患者負担金額編集Control>();

            container.Register<IDialogService, DialogService>(Lifestyle.Scoped);
            container.Register<I薬品画像Selector, 薬品画像選択DialogViewModel>();
            container.Register<INsipsManager, NsipsManager>();
            // One Toast is created here and shared for the whole run.
            container.RegisterInstance<IToast>(new Toast());
            // Singletons get one instance for the container's lifetime.
            container.Register<IPrescriptionDBRowFactory, PrescriptionDBRowFactory>(Lifestyle.Singleton);
            container.Register<IReceptConnectionFactory, ReceptConnectionFactory>(Lifestyle.Singleton);
            container.Register<IDirectoryProvider, DirectoryProvider>(Lifestyle.Singleton);
            container.Register<I調剤結果Registerer, 調剤結果Registerer>(Lifestyle.Singleton);
            container.RegisterFuncFactory<I電子処方せんDialogViewModel, 電子処方せんDialogViewModel>();
            container.Register<ICommonDialogService, CommonDialogService>(Lifestyle.Singleton);
            container.RegisterFuncFactory<PromptDialog, PromptDialog>();
            container.Register<IPromptDialogViewModel, PromptDialogViewModel>();
            container.RegisterFuncFactory<IPrescriptionViewModel, PrescriptionViewModel>();
            container.RegisterFuncFactory<I電子処方せん明細DialogViewModel, 電子処方せん明細DialogViewModel>();
            container.Register<IEditDataFactory, EditDataFactory>(Lifestyle.Singleton);
            container.RegisterFuncFactory<I重複投薬チェックDialogViewModel, 重複投薬チェックDialogViewModel>();
            container.RegisterFuncFactory<I受付中一覧DialogViewModel, 受付中一覧DialogViewModel>();
            container.RegisterFuncFactory<I受付中処方箋ViewModel, 受付中処方箋ViewModel>();
            container.RegisterFuncFactory<IResultListDialogViewModel, ResultListDialogViewModel>();
            container.Register<IDispensingCSVDrugCodeNameMapper, DispensingCSVDrugCodeNameMapper>(Lifestyle.Singleton);
            container.RegisterFuncFactory<I後発品割合Errors, 後発品割合Errors>();

            container.RegisterFuncFactory<IMedicalTicketDialogViewModel, MedicalTicketDialogViewModel>();
            // The factory is constructed here directly, so the container injects nothing into it.
            container.RegisterInstance<I薬学管理料編集DialogFactory>(new 薬学管理料編集DialogFactory());
            // The three edit dialogs are registered as concrete types with Scoped lifestyle, one
            // per thread scope.
            container.Register<薬学管理料Old編集Dialog>(Lifestyle.Scoped);
            container.Register<薬学管理料R04編集Dialog>(Lifestyle.Scoped);
            container.Register<薬学管理料R06編集Dialog>(Lifestyle.Scoped);
            container.Register<I薬学管理料R04編集DialogViewModel, 薬学管理料R04編集DialogViewModel>(Lifestyle.Scoped);
            container.Register<I薬学管理料R06編集DialogViewModel, 薬学管理料R06編集DialogViewModel>(Lifestyle.Scoped);

            // Verify builds every registration once to surface configuration errors; outside a
            // debugger such errors appear only at first resolve.
            if (Debugger.IsAttached) {
                container.Verify();
            }
            // Ioc.Default accepts a provider only once; afterwards code without constructor
            // injection can resolve services from this container.
            Ioc.Default.ConfigureServices(container);
            // App is resolved last because SimpleInjector locks the container on first resolve and
            // rejects later registrations.
            return container.GetInstance<App>();
        }

        private static void RunApplication(App app)
        {
            try {
                // Exceptions escaping Run go to App.ShowException, the same handler that Start
                // uses for setup failures.
                app.Run();
            } catch (Exception e) {
                App.ShowException(e);
            }
        }
    }
}
