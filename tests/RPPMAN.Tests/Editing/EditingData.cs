using System;
using System.IO;
using System.Linq;
using Castle.DynamicProxy;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Messaging;
using RPPMAN.Factories;
using RPPMAN.ModelInterfaces;
using RPPMAN.ModelInterfaces.PrescriptionCSV;
using RPPMAN.Models;
using RPPMAN.Models.Nsips;
using RPPMAN.Models.PrescriptionCSV;
using RPPMAN.Providers;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.ViewModels;
using RPPMAN.ViewModels.Input;
using RPPMAN.Views;
using RPPMAN.Views.Input;
using RPPMAN.Views.Input.薬学管理料;
using SimpleInjector;
using SimpleInjector.Lifestyles;

namespace RPPMAN.Tests.Editing
{
    /// <summary>
    /// A data folder as a first start leaves it (the install folder's samples, the shipped
    /// databases taken through the migrations), the masters the editing screens read loaded from
    /// it, and the services they resolve. The masters keep what they load for the whole process.
    /// </summary>
    public sealed class EditingData : IDisposable
    {
        private static readonly object s_lock = new object();
        private static bool s_servicesConfigured;

        public string Dir { get; }

        public EditingData()
        {
            Dir = Path.Combine(Path.GetTempPath(), "rppman-editing-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            var bin = AppDomain.CurrentDomain.BaseDirectory;
            foreach (var file in Directory.GetFiles(bin, "*.csv").Concat(Directory.GetFiles(bin, "*.DAT"))
                .Concat(new[] { Path.Combine(bin, "地域公費.xml"), Path.Combine(bin, "RPPCFG.txt") }))
                File.Copy(file, Path.Combine(Dir, Path.GetFileName(file)));
            foreach (var mdb in new[] { "recept.mdb", "recept_master.mdb" })
                File.Copy(Path.Combine(bin, "Install", mdb), Path.Combine(Dir, mdb));
            // The image folders a first install makes (Startup.SetupDataFile).
            foreach (var dir in new[] { "YAKIMG_ARCHIVE", "YAKIMG_NOW", "YAKIMG_JIHOU", "YAKIMG_OVERRIDE", "kaigo", "薬剤情報等" })
                Directory.CreateDirectory(Path.Combine(Dir, dir));
            Use();

            OldMigration.Migrate(new Progress<ProgressInfo>());
            using (var migrator = new Migrator(new Progress<ProgressInfo>(), (message, icon) => { }))
                migrator.Run();

            C医薬品マスター.StartLoading();
            C医薬品改定分マスター.StartLoading();
            C特定器材マスター.StartLoading();
            C相互作用マスター.StartLoading();
            C一般名処方マスタ.StartLoading();
            YAKMASList.StartLoading();
            C後発品有無マスター.StartLoading();
            YJMap.StartLoading();
            ConfigureServices();
        }

        /// <summary>Points the program's data folder here (the code joins names to it).</summary>
        public void Use()
        {
            Util.SetDataDirectory(Dir + "/");
        }

        public void Dispose()
        {
            Directory.Delete(Dir, true);
        }

        /// <summary>
        /// The registrations of Program.Bootstrap that the editing screens resolve; the WPF
        /// 処方せん行編集Dialog, which cannot run here, is the stand-in below.
        /// </summary>
        private static void ConfigureServices()
        {
            lock (s_lock)
            {
                if (s_servicesConfigured)
                    return;
                var container = new Container();
                container.Options.DefaultScopedLifestyle = new ThreadScopedLifestyle();
                container.Options.ResolveUnregisteredConcreteTypes = true;
                container.Options.EnableAutoVerification = false;
                // One instance, as Program registers it, that answers as RPPCFG.Instance (a test's).
                container.RegisterInstance(new ProxyGenerator().CreateInterfaceProxyWithoutTarget<IConfig>(new CurrentConfig()));
                container.Register<INsipsManager, NsipsManager>();
                container.Register<IReceptConnectionFactory, ReceptConnectionFactory>(Lifestyle.Singleton);
                container.Register<IDirectoryProvider, DirectoryProvider>(Lifestyle.Singleton);
                container.Register<IEditDataFactory, EditDataFactory>(Lifestyle.Singleton);
                container.Register<IPrescriptionDBRowFactory, PrescriptionDBRowFactory>(Lifestyle.Singleton);
                container.RegisterInstance<Func<I処方せん行編集Dialog>>(() => new 処方せん行編集StandIn());
                container.RegisterInstance<Func<I調剤行編集Dialog>>(() => new 調剤行編集Dialog());
                container.RegisterInstance<I薬学管理料編集DialogFactory>(new 薬学管理料編集DialogFactory());
                container.Register<薬学管理料Old編集Dialog>(Lifestyle.Scoped);
                Ioc.Default.ConfigureServices(container);
                s_servicesConfigured = true;
            }
        }

        /// <summary>
        /// The sample RPPCFG.txt of a new install, with no e-prescription module: the licence
        /// file (config.xml) the screens read for their key labels is the signed one of a
        /// customer, which a test has not, so that one answer is given here.
        /// </summary>
        public static IConfig NewConfig()
        {
            return new ProxyGenerator().CreateInterfaceProxyWithTarget<IConfig>(new RPPCFG(), new NoEPrescription());
        }

        private sealed class CurrentConfig : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                invocation.ReturnValue = invocation.Method.Invoke(RPPCFG.Instance, invocation.Arguments);
            }
        }

        private sealed class NoEPrescription : IInterceptor
        {
            public void Intercept(IInvocation invocation)
            {
                if (invocation.Method.Name == "get_IsEPrescriptionEnabled")
                {
                    invocation.ReturnValue = false;
                    return;
                }
                invocation.Proceed();
            }
        }
    }

    /// <summary>
    /// Stands in for the WPF 処方せん行編集Dialog: the user registers a new clinic and its doctor
    /// (through the dialog's 医療機関ViewModelList and 医師ViewModelList, as its 新規 and 登録
    /// commands do) and confirms today's prescription with no 疑義照会, and it is written to the
    /// line as the dialog's view model writes it.
    /// </summary>
    internal sealed class 処方せん行編集StandIn : I処方せん行編集Dialog
    {
        private I受付 受付;
        private 医療機関ViewModel 医療機関;
        private 医師ViewModel 医師;

        public event EventHandler ValueChanged;

        public 受付内容ListControl OwnerControl { get; set; }

        public IPrescriptionCSV PrescriptionFile { get; set; }

        public void NewData(I受付 parent)
        {
            受付 = parent;
        }

        public void LoadFromModel(I処方せん model)
        {
        }

        public bool? ShowDialog()
        {
            var 医療機関List = new 医療機関ViewModelList(WeakReferenceMessenger.Default);
            医療機関List.Load(受付.MEDMAS);
            医療機関 = 医療機関List.AddNew();
            医療機関.フリガナ = "ｼﾝｷ ｸﾘﾆｯｸ";
            医療機関.医療機関名 = "新規クリニック";
            医療機関.都道府県 = "13";
            医療機関.点数表 = "1";
            医療機関.コード = "1234567";
            医療機関List.SaveChanges();
            var 医師List = new 医師ViewModelList(WeakReferenceMessenger.Default);
            医師List.Load(受付.MEDDOC);
            医師 = 医師List.AddNew(int.Parse(医療機関.ID));
            医師.フリガナ = "ｼﾝｷ ｲﾁﾛｳ";
            医師.医師名 = "新規 一郎";
            医師List.SaveChanges();
            return true;
        }

        public void SaveToModel(I処方せん model)
        {
            var 医療機関行 = 医療機関.Row;
            var 医師行 = 医師.Row;
            model.処方日 = DateTime.Today;
            model.医療機関.DataRow.MEDMASRow = 医療機関行;
            model.医療機関.DataRow.medname = 医療機関行.medknj;
            model.医師.DataRow.MEDDOCRowParent = 医師行;
            model.医師.氏名 = 医師行.docknj;
            model.医師.フリガナ = 医師行.docank;
            // No 疑義照会: the view model's NewData leaves it null.
            model.疑義照会結果 = null;
        }

        public void Dispose()
        {
        }
    }
}
