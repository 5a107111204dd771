using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using RPPMAN.Models;
using RPPMAN.ModelInterfaces;
using RPPMAN.ReceptDataSetTableAdapters;
using RPPMAN.Tests.Editing;
using RPPMAN.Views;
using RPPMAN.Views.Screens;
using Xunit;
using Xunit.Abstractions;

namespace RPPMAN.Tests
{
    [Collection("DataDirectory")]
    public class ScratchTests : IClassFixture<EditingData>
    {
        private readonly ITestOutputHelper output;
        public ScratchTests(EditingData data, ITestOutputHelper output) { data.Use(); this.output = output; RPPCFG.Instance = EditingData.NewConfig(); }

        [Fact]
        public void Scratch()
        {
            var dataset = new ReceptDataSet();
            var r = dataset.PATMAS.NewPATMASRow(); r.patcod = 1; r.patknj="a"; r.patbdy="S50/01/01"; r.sabun=0; r.patsex="0"; r.ntekbn="0"; r.mfkchk="0"; r.payrte1=30; r.payrte2=30; r.skpayrte="0"; r.ropayrte="0"; r.inflev="3"; r.高齢者負担割合確認済=false; dataset.PATMAS.AddPATMASRow(r); dataset.AcceptChanges();
            var set = new ModelSetForEdit(dataset);
            var 患者 = set.患者List.First();
            var screen = new 受付一覧画面();
            screen.患者 = 患者;
            var form = new MainForm(screen); form.Show(); Application.DoEvents();
            var pbs = (BindingSource)typeof(受付一覧画面).GetField("c患者BindingSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
            var p = (I患者)pbs[0];
            output.WriteLine("children " + p.Children.Count + " " + string.Join(",", p.Children.Select(c => c.GetType().Name + ":" + c.ID)));
            var bs = (BindingSource)typeof(受付一覧画面).GetField("処方せん受付ListBindingSource", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
            var grid = (DataGridView)typeof(受付一覧画面).GetField("処方せん受付ListDataGridView", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
            ((CurrencyManager)screen.BindingContext[grid.DataSource, grid.DataMember]).CancelCurrentEdit();
            output.WriteLine("after cancel " + p.Children.Count);
            bs.SuspendBinding(); bs.Sort = "";
            var ds = (ReceptDataSet)((System.Data.DataRow)p.DataRow).Table.DataSet;
            var hist = ds.RPPSTMHIST.NewRPPSTMHISTRow();
            hist.stmcode = ds.RPPSTMHIST.GetNextStmCode();
            hist.PATMASRow = (ReceptDataSet.PATMASRow)p.DataRow;
            output.WriteLine("patcod " + hist.patcod + " stm " + hist.stmcode);
            p.Children.ListChanged += (o, e) => output.WriteLine("LC " + e.ListChangedType + " " + e.NewIndex + " n=" + p.Children.Count + " " + Environment.StackTrace.Split('\n').Length);
            try { ds.RPPSTMHIST.AddRPPSTMHISTRow(hist); } catch (Exception e) { output.WriteLine("add threw " + e); }
            var ms = (ModelSet)typeof(受付一覧画面).GetField("modelset", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);
            try { var c = ms.Create受付(); c.Parent = p; c.Load(hist); output.WriteLine("loaded " + c.ID); } catch (Exception e) { output.WriteLine("load threw " + e); }
            output.WriteLine("hist rows of patient " + ((ReceptDataSet.PATMASRow)p.DataRow).GetRPPSTMHISTRows().Length);
            output.WriteLine("children " + p.Children.Count + " " + string.Join(",", p.Children.Select(c => c.GetType().Name + ":" + c.ID)));
        }
    }
}
