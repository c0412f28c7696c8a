using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Forms;
using Newtonsoft.Json;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;
using Microsoft.Office.Interop.Excel;

namespace ExcelPlanAddIn
{
    public partial class TorviLinAddIn : RibbonBase
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TorviLinAddIn));
            this.tab1 = this.Factory.CreateRibbonTab();
            this.group1 = this.Factory.CreateRibbonGroup();
            this.button1 = this.Factory.CreateRibbonButton();
            this.group3 = this.Factory.CreateRibbonGroup();
            this.menu1 = this.Factory.CreateRibbonMenu();
            this._1day = this.Factory.CreateRibbonButton();
            this._2days = this.Factory.CreateRibbonButton();
            this._3days = this.Factory.CreateRibbonButton();
            this._5days = this.Factory.CreateRibbonButton();
            this._10days = this.Factory.CreateRibbonButton();
            this._15days = this.Factory.CreateRibbonButton();
            this._20days = this.Factory.CreateRibbonButton();
            this._30days = this.Factory.CreateRibbonButton();
            this.Inputstep = this.Factory.CreateRibbonButton();
            this.group2 = this.Factory.CreateRibbonGroup();
            this.singleRowBar = this.Factory.CreateRibbonButton();
            this.tab1.SuspendLayout();
            this.group1.SuspendLayout();
            this.group3.SuspendLayout();
            this.group2.SuspendLayout();
            this.SuspendLayout();
            // 
            // tab1
            // 
            this.tab1.ControlId.ControlIdType = Microsoft.Office.Tools.Ribbon.RibbonControlIdType.Office;
            this.tab1.Groups.Add(this.group1);
            this.tab1.Groups.Add(this.group3);
            this.tab1.Groups.Add(this.group2);
            this.tab1.Label = "翰文进度";
            this.tab1.Name = "tab1";
            // 
            // group1
            // 
            this.group1.Items.Add(this.button1);
            this.group1.Name = "group1";
            // 
            // button1
            // 
            this.button1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.button1.Image = ((System.Drawing.Image)(resources.GetObject("button1.Image")));
            this.button1.Label = "绘制横道图";
            this.button1.Name = "button1";
            this.button1.ShowImage = true;
            this.button1.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.button1_Click);
            // 
            // group3
            // 
            this.group3.Items.Add(this.menu1);
            this.group3.Items.Add(this.Inputstep);
            this.group3.Name = "group3";
            // 
            // menu1
            // 
            this.menu1.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.menu1.Image = ((System.Drawing.Image)(resources.GetObject("menu1.Image")));
            this.menu1.Items.Add(this._1day);
            this.menu1.Items.Add(this._2days);
            this.menu1.Items.Add(this._3days);
            this.menu1.Items.Add(this._5days);
            this.menu1.Items.Add(this._10days);
            this.menu1.Items.Add(this._15days);
            this.menu1.Items.Add(this._20days);
            this.menu1.Items.Add(this._30days);
            this.menu1.Label = "标尺步长";
            this.menu1.Name = "menu1";
            this.menu1.ShowImage = true;
            // 
            // _1day
            // 
            this._1day.Label = "1天/格";
            this._1day.Name = "_1day";
            this._1day.ShowImage = true;
            this._1day.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._1day_Click);
            // 
            // _2days
            // 
            this._2days.Label = "2天/格";
            this._2days.Name = "_2days";
            this._2days.ShowImage = true;
            this._2days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._2days_Click);
            // 
            // _3days
            // 
            this._3days.Label = "3天/格";
            this._3days.Name = "_3days";
            this._3days.ShowImage = true;
            this._3days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._3days_Click);
            // 
            // _5days
            // 
            this._5days.Label = "5天/格";
            this._5days.Name = "_5days";
            this._5days.ShowImage = true;
            this._5days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._5days_Click);
            // 
            // _10days
            // 
            this._10days.Label = "10天/格";
            this._10days.Name = "_10days";
            this._10days.ShowImage = true;
            this._10days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._10days_Click);
            // 
            // _15days
            // 
            this._15days.Label = "15天/格";
            this._15days.Name = "_15days";
            this._15days.ShowImage = true;
            this._15days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._15days_Click);
            // 
            // _20days
            // 
            this._20days.Label = "20天/格";
            this._20days.Name = "_20days";
            this._20days.ShowImage = true;
            this._20days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._20days_Click);
            // 
            // _30days
            // 
            this._30days.Label = "30天/格";
            this._30days.Name = "_30days";
            this._30days.ShowImage = true;
            this._30days.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this._30days_Click);
            // 
            // Inputstep
            // 
            this.Inputstep.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.Inputstep.Image = global::ExcelPlanAddIn.Properties.Resources.scale1;
            this.Inputstep.Label = "自定义步长";
            this.Inputstep.Name = "Inputstep";
            this.Inputstep.ShowImage = true;
            this.Inputstep.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.Inputstep_Click);
            // 
            // group2
            // 
            this.group2.Items.Add(this.singleRowBar);
            this.group2.Name = "group2";
            // 
            // singleRowBar
            // 
            this.singleRowBar.ControlSize = Microsoft.Office.Core.RibbonControlSize.RibbonControlSizeLarge;
            this.singleRowBar.Image = global::ExcelPlanAddIn.Properties.Resources.singleBar;
            this.singleRowBar.Label = "条形图单行显示";
            this.singleRowBar.Name = "singleRowBar";
            this.singleRowBar.ShowImage = true;
            this.singleRowBar.Click += new Microsoft.Office.Tools.Ribbon.RibbonControlEventHandler(this.singleRowBar_Click);
            // 
            // TorviLinAddIn
            // 
            this.Name = "TorviLinAddIn";
            this.RibbonType = "Microsoft.Excel.Workbook";
            this.Tabs.Add(this.tab1);
            this.Load += new Microsoft.Office.Tools.Ribbon.RibbonUIEventHandler(this.TorviLinAddIn_Load);
            this.tab1.ResumeLayout(false);
            this.tab1.PerformLayout();
            this.group1.ResumeLayout(false);
            this.group1.PerformLayout();
            this.group3.ResumeLayout(false);
            this.group3.PerformLayout();
            this.group2.ResumeLayout(false);
            this.group2.PerformLayout();
            this.ResumeLayout(false);
        }

        internal Microsoft.Office.Tools.Ribbon.RibbonTab tab1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton button1;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group3;
        internal Microsoft.Office.Tools.Ribbon.RibbonMenu menu1;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _1day;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _2days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _3days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _5days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _10days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _15days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _20days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton _30days;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton Inputstep;
        internal Microsoft.Office.Tools.Ribbon.RibbonGroup group2;
        internal Microsoft.Office.Tools.Ribbon.RibbonButton singleRowBar;

        // 设置开始列与结束列
        static int StartTimeColIndex = -1;
        static int EndTimeColIndex = -1;

        public class Task
        {
            public List<string> BaseData { get; set; }
            public string WorktimeJson { get; set; }
            public string ActualtimeJson { get; set; }
            public string BarStyleJson { get; set; }
            public string BarTextJson { get; set; }

            public Task()
            {
                this.BaseData = new List<string>();
            }
        }
        static List<Task> TaskList = new List<Task>();
        static List<string> RestdayList = new List<string>();
        static List<string> DescriptionList = new List<string>();
        static List<string> InfoSheet = new List<string>();
        static string workbookName = null;
        static List<string> GanttWorkName = new List<string> { };
        static Workbook workbook = null;
        private static BarLineStyle barStyle = BarLineStyle.MultipleRow;            // 显示单行还是多行的enum
    }
}
