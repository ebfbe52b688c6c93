/*
 * Loads a polyline shapefile into _inputMap, runs a preprocessing chain on it, then runs one of
 * several simplification pipelines, and draws any chosen mix of the input and the results in
 * pictureBox1. Preprocessing puts its result at _outMaps[0]. Processing reads that map and appends
 * its results to _outMaps. Each append is paired with one new View menu item, so item index minus
 * MenuViewItemsNumber gives the map index that Paint, menu checks and exports rely on. _state
 * holds the shared scale, corner and mouse position that painting, panning, zooming and the scale
 * buttons all read and write. Opening a file resets the outputs, their menu items and the view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using EGIS.ShapeFileLib;
using GeneralMap.Data2;


namespace GeneralMap2
{
    public class MainForm : Form
    {
        /// <summary>
        /// Items below this index are the fixed View entries; an item at index i at or above it
        /// shows _outMaps[i - MenuViewItemsNumber], so adding a fixed View entry requires raising
        /// this count.
        /// </summary>
        private const byte MenuViewItemsNumber = 3; //количество фиксированных Item-ов в меню View
        private IContainer components = null;
        /// <summary>
        /// StraightLineSearch writes weights into this map in place (by ref), and the remove and
        /// correct steps then read those weights.
        /// </summary>
        private MapData _inputMap = new MapData();
        /// <summary>
        /// Index 0 holds the preprocessing result that every processing path reads; later entries
        /// are appended in order, and Save and most exports take the last one.
        /// </summary>
        private List<MapData> _outMaps = new List<MapData>();
        private readonly GraphicsState _state = new GraphicsState();
        /// <summary>
        /// Times one preprocessing or processing run; the elapsed milliseconds go to lblTime.
        /// </summary>
        System.Diagnostics.Stopwatch _workTime = new System.Diagnostics.Stopwatch();
        /// <summary>
        /// File name without its directory; the export methods use it as the prefix of the text
        /// file names they build.
        /// </summary>
        private string _fileName = string.Empty;
        /// <summary>
        /// Displayed scale, computed as _state.Scale * PixelPerMm and truncated; for example, Scale
        /// 10 with PixelPerMm 3.5 gives 35.
        /// </summary>
        private double _currentScale;

        private MenuStrip menuStrip1;
        private PictureBox pictureBox1;
        private OpenFileDialog openFileDialog1;
        private SaveFileDialog saveFileDialog1;
        private Panel pnlParam;
        private Label label8;
        private Label label7;
        private Label label6;
        private NumericUpDown lineErrUpDown;
        private NumericUpDown angleUpDown;
        private NumericUpDown stepSizeUpDown;
        private Label label5;
        private Label label4;
        private Label label3;
        private Label label2;
        private ToolStripMenuItem FileToolStripMenuItem;
        private ToolStripMenuItem OpenToolStripMenuItem;
        private ToolStripMenuItem SaveToolStripMenuItem;
        private ToolStripMenuItem ExitToolStripMenuItem;
        private Button btnMarkRemoveCorrect;
        private ToolStripMenuItem processToolStripMenuItem;
        private Label lblMetr;
        private ToolStripMenuItem ViewToolStripMenuItem;
        private ToolStripMenuItem ShowInputMapToolStripMenuItem;
        private ToolStripMenuItem FitImageToolStripMenuItem;
        private Label lblCurScale;
        private Label lblScale;
        private Button btnProcess;
        private ToolStripMenuItem targetScaleToolStripMenuItem;
        private ToolStripMenuItem withDouglasPeuckerToolStripMenuItem;
        private ToolStripMenuItem withLiOpenshawToolStripMenuItem;
        private Panel pnlOutParams;
        private GroupBox groupBox1;
        private Label lblOutParam;
        private Label label11;
        private Label label13;
        private Label label10;
        private Label label1;
        private NumericUpDown simplfAlgmParamUpDown;
        private NumericUpDown outStepSizeUpDown;
        private Label label12;
        private NumericUpDown txtBoxOutScale;
        private Label lblViewScale;
        private NumericUpDown viewScaleBox;
        private Button btnSetViewScale;
        private ToolStripMenuItem exportToTextFileToolStripMenuItem;
        private ToolStripMenuItem exportWithWeightsToolStripMenuItem;
        private Label label9;
        private NumericUpDown coefUpDown;
        private Label lblGhD;
        private Label label14;
        private Panel panel1;
        private Label lblSegment;
        private NumericUpDown segmentSizeUpDown;
        private Label label15;
        private RadioButton rBtnLi;
        private RadioButton rrBtnDouglas;
        private RadioButton rBtnOrthoLi;
        private RadioButton rBtnOrthoDouglas;
        private RadioButton rBtnOrthoLiDouglas;
        private ToolStripMenuItem processingToolStripMenuItem;
        private ToolStripMenuItem markAnglesToolStripMenuItem;
        private ToolStripMenuItem correctRightAnglesToolStripMenuItem;
        private ToolStripMenuItem markRemoveCorrectToolStripMenuItem;
        private CheckBox chBoxPostProcess;
        private ToolStripMenuItem exportWithWeightsToolStripMenuItem1;
        private Label label16;
        private GroupBox groupBox2;
        private Label lblTime;

        public MainForm()
        {
            InitializeComponent();
            // Starting scale used before any map is loaded; OpenMenuItemClick replaces it with a
            // fitted value.
            _state.Scale = 2.0;
            _state.ShowOne = true;
            //для правильности работы зума
            pictureBox1.MouseWheel += pictureBox1_MouseWheel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and wires their events. The numeric defaults use the decimal bits
        /// form, where the fourth int carries the scale in its upper word: {1200,0,0,131072} is
        /// 12.00 and {5,0,0,65536} is 0.5. So the edge length defaults to 12, the inhibition
        /// coefficient to 3, line deviation to 0.25, output scale to 4000 and view scale to 1000.
        /// The View menu gets exactly three fixed items, matching MenuViewItemsNumber, with Show
        /// input object at index 0.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.FileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.OpenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ExitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportToTextFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWithWeightsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportWithWeightsToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.processingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markAnglesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.correctRightAnglesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.markRemoveCorrectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.processToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.withDouglasPeuckerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.withLiOpenshawToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ShowInputMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FitImageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.targetScaleToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.pnlParam = new System.Windows.Forms.Panel();
            this.lblSegment = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.segmentSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.coefUpDown = new System.Windows.Forms.NumericUpDown();
            this.btnMarkRemoveCorrect = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lineErrUpDown = new System.Windows.Forms.NumericUpDown();
            this.angleUpDown = new System.Windows.Forms.NumericUpDown();
            this.stepSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lblMetr = new System.Windows.Forms.Label();
            this.lblCurScale = new System.Windows.Forms.Label();
            this.lblScale = new System.Windows.Forms.Label();
            this.btnProcess = new System.Windows.Forms.Button();
            this.pnlOutParams = new System.Windows.Forms.Panel();
            this.lblTime = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.chBoxPostProcess = new System.Windows.Forms.CheckBox();
            this.lblGhD = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.txtBoxOutScale = new System.Windows.Forms.NumericUpDown();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rBtnOrthoLi = new System.Windows.Forms.RadioButton();
            this.rBtnOrthoDouglas = new System.Windows.Forms.RadioButton();
            this.rBtnLi = new System.Windows.Forms.RadioButton();
            this.rBtnOrthoLiDouglas = new System.Windows.Forms.RadioButton();
            this.rrBtnDouglas = new System.Windows.Forms.RadioButton();
            this.lblOutParam = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.simplfAlgmParamUpDown = new System.Windows.Forms.NumericUpDown();
            this.outStepSizeUpDown = new System.Windows.Forms.NumericUpDown();
            this.label12 = new System.Windows.Forms.Label();
            this.lblViewScale = new System.Windows.Forms.Label();
            this.viewScaleBox = new System.Windows.Forms.NumericUpDown();
            this.btnSetViewScale = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlParam.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.segmentSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.coefUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineErrUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.angleUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepSizeUpDown)).BeginInit();
            this.pnlOutParams.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxOutScale)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simplfAlgmParamUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outStepSizeUpDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewScaleBox)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FileToolStripMenuItem,
            this.processingToolStripMenuItem,
            this.processToolStripMenuItem,
            this.ViewToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(8, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(1211, 28);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // FileToolStripMenuItem
            // 
            this.FileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OpenToolStripMenuItem,
            this.SaveToolStripMenuItem,
            this.ExitToolStripMenuItem,
            this.exportToTextFileToolStripMenuItem,
            this.exportWithWeightsToolStripMenuItem,
            this.exportWithWeightsToolStripMenuItem1});
            this.FileToolStripMenuItem.Name = "FileToolStripMenuItem";
            this.FileToolStripMenuItem.Size = new System.Drawing.Size(44, 24);
            this.FileToolStripMenuItem.Text = "File";
            // 
            // OpenToolStripMenuItem
            // 
            this.OpenToolStripMenuItem.Name = "OpenToolStripMenuItem";
            this.OpenToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.OpenToolStripMenuItem.Text = "Open";
            this.OpenToolStripMenuItem.Click += new System.EventHandler(this.OpenMenuItemClick);
            // 
            // SaveToolStripMenuItem
            // 
            this.SaveToolStripMenuItem.Name = "SaveToolStripMenuItem";
            this.SaveToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.SaveToolStripMenuItem.Text = "Save result";
            this.SaveToolStripMenuItem.Click += new System.EventHandler(this.SaveToolStripMenuItem_Click);
            // 
            // ExitToolStripMenuItem
            // 
            this.ExitToolStripMenuItem.Name = "ExitToolStripMenuItem";
            this.ExitToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.ExitToolStripMenuItem.Text = "Exit";
            this.ExitToolStripMenuItem.Click += new System.EventHandler(this.ExitToolStripMenuItem_Click);
            // 
            // exportToTextFileToolStripMenuItem
            // 
            this.exportToTextFileToolStripMenuItem.Name = "exportToTextFileToolStripMenuItem";
            this.exportToTextFileToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.exportToTextFileToolStripMenuItem.Text = "Export to text file";
            this.exportToTextFileToolStripMenuItem.Click += new System.EventHandler(this.exportToTextFileToolStripMenuItem_Click);
            // 
            // exportWithWeightsToolStripMenuItem
            // 
            this.exportWithWeightsToolStripMenuItem.Name = "exportWithWeightsToolStripMenuItem";
            this.exportWithWeightsToolStripMenuItem.Size = new System.Drawing.Size(297, 24);
            this.exportWithWeightsToolStripMenuItem.Text = "Export after preprocessing";
            this.exportWithWeightsToolStripMenuItem.Click += new System.EventHandler(this.exportWithWeightsToolStripMenuItem_Click);
            // 
            // exportWithWeightsToolStripMenuItem1
            // 
            this.exportWithWeightsToolStripMenuItem1.Name = "exportWithWeightsToolStripMenuItem1";
            this.exportWithWeightsToolStripMenuItem1.Size = new System.Drawing.Size(297, 24);
            this.exportWithWeightsToolStripMenuItem1.Text = "Export after process with weights";
            this.exportWithWeightsToolStripMenuItem1.Click += new System.EventHandler(this.ExportWithWeightsAfterProcessClick);
            // 
            // processingToolStripMenuItem
            // 
            this.processingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.markAnglesToolStripMenuItem,
            this.correctRightAnglesToolStripMenuItem,
            this.markRemoveCorrectToolStripMenuItem});
            this.processingToolStripMenuItem.Name = "processingToolStripMenuItem";
            this.processingToolStripMenuItem.Size = new System.Drawing.Size(113, 24);
            this.processingToolStripMenuItem.Text = "Preprocessing";
            // 
            // markAnglesToolStripMenuItem
            // 
            this.markAnglesToolStripMenuItem.Name = "markAnglesToolStripMenuItem";
            this.markAnglesToolStripMenuItem.Size = new System.Drawing.Size(314, 24);
            this.markAnglesToolStripMenuItem.Text = "Mark angles";
            this.markAnglesToolStripMenuItem.Click += new System.EventHandler(this.MarkAnglesAndLinesMenuItemClick);
            // 
            // correctRightAnglesToolStripMenuItem
            // 
            this.correctRightAnglesToolStripMenuItem.Name = "correctRightAnglesToolStripMenuItem";
            this.correctRightAnglesToolStripMenuItem.Size = new System.Drawing.Size(314, 24);
            this.correctRightAnglesToolStripMenuItem.Text = "Remove points, Correct right angles";
            this.correctRightAnglesToolStripMenuItem.Click += new System.EventHandler(this.rightAngleCorrectionToolStripMenuItem_Click);
            // 
            // markRemoveCorrectToolStripMenuItem
            // 
            this.markRemoveCorrectToolStripMenuItem.Name = "markRemoveCorrectToolStripMenuItem";
            this.markRemoveCorrectToolStripMenuItem.Size = new System.Drawing.Size(314, 24);
            this.markRemoveCorrectToolStripMenuItem.Text = "Mark, remove, correct";
            this.markRemoveCorrectToolStripMenuItem.Click += new System.EventHandler(this.MarkRemoveCorrectToolStripMenuItemClick);
            // 
            // processToolStripMenuItem
            // 
            this.processToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.withDouglasPeuckerToolStripMenuItem,
            this.withLiOpenshawToolStripMenuItem});
            this.processToolStripMenuItem.Name = "processToolStripMenuItem";
            this.processToolStripMenuItem.Size = new System.Drawing.Size(70, 24);
            this.processToolStripMenuItem.Text = "Process";
            // 
            // withDouglasPeuckerToolStripMenuItem
            // 
            this.withDouglasPeuckerToolStripMenuItem.Name = "withDouglasPeuckerToolStripMenuItem";
            this.withDouglasPeuckerToolStripMenuItem.Size = new System.Drawing.Size(212, 24);
            this.withDouglasPeuckerToolStripMenuItem.Text = "With DouglasPeuker";
            this.withDouglasPeuckerToolStripMenuItem.Click += new System.EventHandler(this.withDouglasPeuckerToolStripMenuItem_Click);
            // 
            // withLiOpenshawToolStripMenuItem
            // 
            this.withLiOpenshawToolStripMenuItem.Name = "withLiOpenshawToolStripMenuItem";
            this.withLiOpenshawToolStripMenuItem.Size = new System.Drawing.Size(212, 24);
            this.withLiOpenshawToolStripMenuItem.Text = "With LiOpenshaw";
            this.withLiOpenshawToolStripMenuItem.Click += new System.EventHandler(this.withLiOpenshawToolStripMenuItem_Click);
            // 
            // ViewToolStripMenuItem
            // 
            this.ViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ShowInputMapToolStripMenuItem,
            this.FitImageToolStripMenuItem,
            this.targetScaleToolStripMenuItem});
            this.ViewToolStripMenuItem.Name = "ViewToolStripMenuItem";
            this.ViewToolStripMenuItem.Size = new System.Drawing.Size(53, 24);
            this.ViewToolStripMenuItem.Text = "View";
            // 
            // ShowInputMapToolStripMenuItem
            // 
            this.ShowInputMapToolStripMenuItem.Checked = true;
            this.ShowInputMapToolStripMenuItem.CheckOnClick = true;
            this.ShowInputMapToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ShowInputMapToolStripMenuItem.Name = "ShowInputMapToolStripMenuItem";
            this.ShowInputMapToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.ShowInputMapToolStripMenuItem.Text = "Show input object";
            this.ShowInputMapToolStripMenuItem.Click += new System.EventHandler(this.MenuItemCheck);
            // 
            // FitImageToolStripMenuItem
            // 
            this.FitImageToolStripMenuItem.Name = "FitImageToolStripMenuItem";
            this.FitImageToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.FitImageToolStripMenuItem.Text = "Fit image";
            this.FitImageToolStripMenuItem.Click += new System.EventHandler(this.FitImageToolStripMenuItem_Click);
            // 
            // targetScaleToolStripMenuItem
            // 
            this.targetScaleToolStripMenuItem.Name = "targetScaleToolStripMenuItem";
            this.targetScaleToolStripMenuItem.Size = new System.Drawing.Size(198, 24);
            this.targetScaleToolStripMenuItem.Text = "Target scale";
            this.targetScaleToolStripMenuItem.Click += new System.EventHandler(this.targetScaleToolStripMenuItem_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.Location = new System.Drawing.Point(189, 31);
            this.pictureBox1.Margin = new System.Windows.Forms.Padding(4);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(841, 953);
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Paint += new System.Windows.Forms.PaintEventHandler(this.pictureBox1_Paint);
            this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.pictureBox1.MouseEnter += new System.EventHandler(this.pictureBox1_MouseEnter);
            this.pictureBox1.MouseLeave += new System.EventHandler(this.pictureBox1_MouseLeave);
            this.pictureBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseMove);
            this.pictureBox1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            // 
            // pnlParam
            // 
            this.pnlParam.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
            this.pnlParam.Controls.Add(this.lblSegment);
            this.pnlParam.Controls.Add(this.label9);
            this.pnlParam.Controls.Add(this.segmentSizeUpDown);
            this.pnlParam.Controls.Add(this.coefUpDown);
            this.pnlParam.Controls.Add(this.btnMarkRemoveCorrect);
            this.pnlParam.Controls.Add(this.label8);
            this.pnlParam.Controls.Add(this.label15);
            this.pnlParam.Controls.Add(this.label7);
            this.pnlParam.Controls.Add(this.label6);
            this.pnlParam.Controls.Add(this.label2);
            this.pnlParam.Controls.Add(this.lineErrUpDown);
            this.pnlParam.Controls.Add(this.angleUpDown);
            this.pnlParam.Controls.Add(this.stepSizeUpDown);
            this.pnlParam.Controls.Add(this.label5);
            this.pnlParam.Controls.Add(this.label4);
            this.pnlParam.Controls.Add(this.label3);
            this.pnlParam.Location = new System.Drawing.Point(0, 113);
            this.pnlParam.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlParam.Name = "pnlParam";
            this.pnlParam.Size = new System.Drawing.Size(187, 351);
            this.pnlParam.TabIndex = 5;
            // 
            // lblSegment
            // 
            this.lblSegment.AutoSize = true;
            this.lblSegment.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblSegment.Location = new System.Drawing.Point(5, 133);
            this.lblSegment.Name = "lblSegment";
            this.lblSegment.Size = new System.Drawing.Size(161, 18);
            this.lblSegment.TabIndex = 7;
            this.lblSegment.Text = "Schematic edge length:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.Location = new System.Drawing.Point(5, 240);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 18);
            this.label9.TabIndex = 0;
            this.label9.Text = "Inhibition:";
            // 
            // segmentSizeUpDown
            // 
            this.segmentSizeUpDown.DecimalPlaces = 2;
            this.segmentSizeUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.segmentSizeUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.segmentSizeUpDown.Location = new System.Drawing.Point(53, 157);
            this.segmentSizeUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.segmentSizeUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.segmentSizeUpDown.Name = "segmentSizeUpDown";
            this.segmentSizeUpDown.Size = new System.Drawing.Size(89, 27);
            this.segmentSizeUpDown.TabIndex = 1;
            this.segmentSizeUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.segmentSizeUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.segmentSizeUpDown.Value = new decimal(new int[] {
            1200,
            0,
            0,
            131072});
            // 
            // coefUpDown
            // 
            this.coefUpDown.DecimalPlaces = 2;
            this.coefUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.coefUpDown.Increment = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            this.coefUpDown.Location = new System.Drawing.Point(53, 262);
            this.coefUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.coefUpDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            131072});
            this.coefUpDown.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.coefUpDown.Name = "coefUpDown";
            this.coefUpDown.Size = new System.Drawing.Size(89, 27);
            this.coefUpDown.TabIndex = 1;
            this.coefUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.coefUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.coefUpDown.Value = new decimal(new int[] {
            300,
            0,
            0,
            131072});
            // 
            // btnMarkRemoveCorrect
            // 
            this.btnMarkRemoveCorrect.Location = new System.Drawing.Point(5, 296);
            this.btnMarkRemoveCorrect.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnMarkRemoveCorrect.Name = "btnMarkRemoveCorrect";
            this.btnMarkRemoveCorrect.Size = new System.Drawing.Size(179, 46);
            this.btnMarkRemoveCorrect.TabIndex = 5;
            this.btnMarkRemoveCorrect.Text = "Preprocess";
            this.btnMarkRemoveCorrect.UseVisualStyleBackColor = true;
            this.btnMarkRemoveCorrect.Click += new System.EventHandler(this.BtnPreprocessingClick);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(147, 212);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 17);
            this.label8.TabIndex = 4;
            this.label8.Text = "grad";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(147, 162);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(30, 17);
            this.label15.TabIndex = 3;
            this.label15.Text = "mm";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(147, 107);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(30, 17);
            this.label7.TabIndex = 3;
            this.label7.Text = "mm";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(145, 56);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(30, 17);
            this.label6.TabIndex = 3;
            this.label6.Text = "mm";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(5, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(117, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "Preprocessing:";
            // 
            // lineErrUpDown
            // 
            this.lineErrUpDown.DecimalPlaces = 2;
            this.lineErrUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lineErrUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            131072});
            this.lineErrUpDown.Location = new System.Drawing.Point(53, 50);
            this.lineErrUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.lineErrUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.lineErrUpDown.Name = "lineErrUpDown";
            this.lineErrUpDown.Size = new System.Drawing.Size(85, 27);
            this.lineErrUpDown.TabIndex = 2;
            this.lineErrUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.lineErrUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.lineErrUpDown.Value = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            // 
            // angleUpDown
            // 
            this.angleUpDown.DecimalPlaces = 1;
            this.angleUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.angleUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.angleUpDown.Location = new System.Drawing.Point(53, 209);
            this.angleUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.angleUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.angleUpDown.Name = "angleUpDown";
            this.angleUpDown.Size = new System.Drawing.Size(89, 27);
            this.angleUpDown.TabIndex = 2;
            this.angleUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.angleUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.angleUpDown.Value = new decimal(new int[] {
            15,
            0,
            0,
            0});
            // 
            // stepSizeUpDown
            // 
            this.stepSizeUpDown.DecimalPlaces = 1;
            this.stepSizeUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.stepSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.stepSizeUpDown.Location = new System.Drawing.Point(53, 101);
            this.stepSizeUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.stepSizeUpDown.Maximum = new decimal(new int[] {
            150,
            0,
            0,
            0});
            this.stepSizeUpDown.Name = "stepSizeUpDown";
            this.stepSizeUpDown.Size = new System.Drawing.Size(89, 27);
            this.stepSizeUpDown.TabIndex = 2;
            this.stepSizeUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.stepSizeUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.stepSizeUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(5, 187);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(128, 18);
            this.label5.TabIndex = 0;
            this.label5.Text = "Right Angle Error: ";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(5, 81);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(165, 18);
            this.label4.TabIndex = 0;
            this.label4.Text = "Orthogonal edge length:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(5, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(97, 18);
            this.label3.TabIndex = 0;
            this.label3.Text = "Line deviation";
            // 
            // lblMetr
            // 
            this.lblMetr.AutoSize = true;
            this.lblMetr.Location = new System.Drawing.Point(145, 105);
            this.lblMetr.Name = "lblMetr";
            this.lblMetr.Size = new System.Drawing.Size(45, 17);
            this.lblMetr.TabIndex = 8;
            this.lblMetr.Text = "m/mm";
            // 
            // lblCurScale
            // 
            this.lblCurScale.AutoSize = true;
            this.lblCurScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCurScale.Location = new System.Drawing.Point(5, 6);
            this.lblCurScale.Name = "lblCurScale";
            this.lblCurScale.Size = new System.Drawing.Size(100, 18);
            this.lblCurScale.TabIndex = 9;
            this.lblCurScale.Text = "Current scale:";
            // 
            // lblScale
            // 
            this.lblScale.AutoSize = true;
            this.lblScale.Font = new System.Drawing.Font("Arial", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblScale.Location = new System.Drawing.Point(119, 6);
            this.lblScale.Name = "lblScale";
            this.lblScale.Size = new System.Drawing.Size(0, 16);
            this.lblScale.TabIndex = 8;
            // 
            // btnProcess
            // 
            this.btnProcess.Location = new System.Drawing.Point(3, 402);
            this.btnProcess.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnProcess.Name = "btnProcess";
            this.btnProcess.Size = new System.Drawing.Size(181, 46);
            this.btnProcess.TabIndex = 11;
            this.btnProcess.Text = "Process";
            this.btnProcess.UseVisualStyleBackColor = true;
            this.btnProcess.Click += new System.EventHandler(this.BtnProcessClick);
            // 
            // pnlOutParams
            // 
            this.pnlOutParams.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            this.pnlOutParams.Controls.Add(this.lblTime);
            this.pnlOutParams.Controls.Add(this.label16);
            this.pnlOutParams.Controls.Add(this.groupBox2);
            this.pnlOutParams.Controls.Add(this.lblGhD);
            this.pnlOutParams.Controls.Add(this.label14);
            this.pnlOutParams.Controls.Add(this.txtBoxOutScale);
            this.pnlOutParams.Controls.Add(this.groupBox1);
            this.pnlOutParams.Controls.Add(this.lblOutParam);
            this.pnlOutParams.Controls.Add(this.btnProcess);
            this.pnlOutParams.Controls.Add(this.lblMetr);
            this.pnlOutParams.Controls.Add(this.label11);
            this.pnlOutParams.Controls.Add(this.label13);
            this.pnlOutParams.Controls.Add(this.label10);
            this.pnlOutParams.Controls.Add(this.label1);
            this.pnlOutParams.Controls.Add(this.simplfAlgmParamUpDown);
            this.pnlOutParams.Controls.Add(this.outStepSizeUpDown);
            this.pnlOutParams.Controls.Add(this.label12);
            this.pnlOutParams.Location = new System.Drawing.Point(0, 468);
            this.pnlOutParams.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.pnlOutParams.Name = "pnlOutParams";
            this.pnlOutParams.Size = new System.Drawing.Size(187, 497);
            this.pnlOutParams.TabIndex = 12;
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Location = new System.Drawing.Point(51, 471);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(0, 17);
            this.lblTime.TabIndex = 18;
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(5, 471);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(47, 17);
            this.label16.TabIndex = 17;
            this.label16.Text = "Time=";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.chBoxPostProcess);
            this.groupBox2.Location = new System.Drawing.Point(5, 347);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(182, 52);
            this.groupBox2.TabIndex = 16;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Postprocessing";
            // 
            // chBoxPostProcess
            // 
            this.chBoxPostProcess.AutoSize = true;
            this.chBoxPostProcess.Checked = true;
            this.chBoxPostProcess.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chBoxPostProcess.Location = new System.Drawing.Point(6, 20);
            this.chBoxPostProcess.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.chBoxPostProcess.Name = "chBoxPostProcess";
            this.chBoxPostProcess.Size = new System.Drawing.Size(169, 21);
            this.chBoxPostProcess.TabIndex = 16;
            this.chBoxPostProcess.Text = "Filtering and Squaring";
            this.chBoxPostProcess.UseVisualStyleBackColor = true;
            // 
            // lblGhD
            // 
            this.lblGhD.AutoSize = true;
            this.lblGhD.Location = new System.Drawing.Point(60, 450);
            this.lblGhD.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lblGhD.Name = "lblGhD";
            this.lblGhD.Size = new System.Drawing.Size(0, 17);
            this.lblGhD.TabIndex = 15;
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(5, 450);
            this.label14.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(47, 17);
            this.label14.TabIndex = 14;
            this.label14.Text = "MHD=";
            // 
            // txtBoxOutScale
            // 
            this.txtBoxOutScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtBoxOutScale.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.txtBoxOutScale.Location = new System.Drawing.Point(53, 100);
            this.txtBoxOutScale.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.txtBoxOutScale.Maximum = new decimal(new int[] {
            50000,
            0,
            0,
            0});
            this.txtBoxOutScale.Name = "txtBoxOutScale";
            this.txtBoxOutScale.Size = new System.Drawing.Size(89, 27);
            this.txtBoxOutScale.TabIndex = 13;
            this.txtBoxOutScale.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtBoxOutScale.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.txtBoxOutScale.Value = new decimal(new int[] {
            4000,
            0,
            0,
            0});
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rBtnOrthoLi);
            this.groupBox1.Controls.Add(this.rBtnOrthoDouglas);
            this.groupBox1.Controls.Add(this.rBtnLi);
            this.groupBox1.Controls.Add(this.rBtnOrthoLiDouglas);
            this.groupBox1.Controls.Add(this.rrBtnDouglas);
            this.groupBox1.Location = new System.Drawing.Point(5, 192);
            this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.groupBox1.Size = new System.Drawing.Size(182, 150);
            this.groupBox1.TabIndex = 12;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Simpl. algthm";
            // 
            // rBtnOrthoLi
            // 
            this.rBtnOrthoLi.AutoSize = true;
            this.rBtnOrthoLi.Location = new System.Drawing.Point(12, 46);
            this.rBtnOrthoLi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rBtnOrthoLi.Name = "rBtnOrthoLi";
            this.rBtnOrthoLi.Size = new System.Drawing.Size(92, 21);
            this.rBtnOrthoLi.TabIndex = 2;
            this.rBtnOrthoLi.Text = "Ortho + Li";
            this.rBtnOrthoLi.UseVisualStyleBackColor = true;
            // 
            // rBtnOrthoDouglas
            // 
            this.rBtnOrthoDouglas.AutoSize = true;
            this.rBtnOrthoDouglas.Location = new System.Drawing.Point(12, 70);
            this.rBtnOrthoDouglas.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rBtnOrthoDouglas.Name = "rBtnOrthoDouglas";
            this.rBtnOrthoDouglas.Size = new System.Drawing.Size(133, 21);
            this.rBtnOrthoDouglas.TabIndex = 2;
            this.rBtnOrthoDouglas.Text = "Ortho + Douglas";
            this.rBtnOrthoDouglas.UseVisualStyleBackColor = true;
            // 
            // rBtnLi
            // 
            this.rBtnLi.AutoSize = true;
            this.rBtnLi.Location = new System.Drawing.Point(12, 122);
            this.rBtnLi.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rBtnLi.Name = "rBtnLi";
            this.rBtnLi.Size = new System.Drawing.Size(112, 21);
            this.rBtnLi.TabIndex = 2;
            this.rBtnLi.Text = "Li-Openshaw";
            this.rBtnLi.UseVisualStyleBackColor = true;
            // 
            // rBtnOrthoLiDouglas
            // 
            this.rBtnOrthoLiDouglas.AutoSize = true;
            this.rBtnOrthoLiDouglas.Checked = true;
            this.rBtnOrthoLiDouglas.Location = new System.Drawing.Point(12, 22);
            this.rBtnOrthoLiDouglas.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rBtnOrthoLiDouglas.Name = "rBtnOrthoLiDouglas";
            this.rBtnOrthoLiDouglas.Size = new System.Drawing.Size(160, 21);
            this.rBtnOrthoLiDouglas.TabIndex = 1;
            this.rBtnOrthoLiDouglas.TabStop = true;
            this.rBtnOrthoLiDouglas.Text = "Ortho + Li + Douglas";
            this.rBtnOrthoLiDouglas.UseVisualStyleBackColor = true;
            // 
            // rrBtnDouglas
            // 
            this.rrBtnDouglas.AutoSize = true;
            this.rrBtnDouglas.Location = new System.Drawing.Point(12, 96);
            this.rrBtnDouglas.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.rrBtnDouglas.Name = "rrBtnDouglas";
            this.rrBtnDouglas.Size = new System.Drawing.Size(138, 21);
            this.rrBtnDouglas.TabIndex = 1;
            this.rrBtnDouglas.Text = "Douglas-Peucker";
            this.rrBtnDouglas.UseVisualStyleBackColor = true;
            // 
            // lblOutParam
            // 
            this.lblOutParam.AutoSize = true;
            this.lblOutParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lblOutParam.Location = new System.Drawing.Point(5, 2);
            this.lblOutParam.Name = "lblOutParam";
            this.lblOutParam.Size = new System.Drawing.Size(98, 18);
            this.lblOutParam.TabIndex = 8;
            this.lblOutParam.Text = "Processing:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.Location = new System.Drawing.Point(5, 78);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(95, 18);
            this.label11.TabIndex = 9;
            this.label11.Text = "Output scale:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(147, 162);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(30, 17);
            this.label13.TabIndex = 3;
            this.label13.Text = "mm";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(147, 50);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(30, 17);
            this.label10.TabIndex = 3;
            this.label10.Text = "mm";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(5, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(165, 18);
            this.label1.TabIndex = 0;
            this.label1.Text = "Orthogonal edge length:";
            // 
            // simplfAlgmParamUpDown
            // 
            this.simplfAlgmParamUpDown.DecimalPlaces = 2;
            this.simplfAlgmParamUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.simplfAlgmParamUpDown.Increment = new decimal(new int[] {
            25,
            0,
            0,
            131072});
            this.simplfAlgmParamUpDown.Location = new System.Drawing.Point(53, 158);
            this.simplfAlgmParamUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.simplfAlgmParamUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.simplfAlgmParamUpDown.Name = "simplfAlgmParamUpDown";
            this.simplfAlgmParamUpDown.Size = new System.Drawing.Size(89, 27);
            this.simplfAlgmParamUpDown.TabIndex = 2;
            this.simplfAlgmParamUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.simplfAlgmParamUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.simplfAlgmParamUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            // 
            // outStepSizeUpDown
            // 
            this.outStepSizeUpDown.DecimalPlaces = 1;
            this.outStepSizeUpDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.outStepSizeUpDown.Increment = new decimal(new int[] {
            5,
            0,
            0,
            65536});
            this.outStepSizeUpDown.Location = new System.Drawing.Point(53, 46);
            this.outStepSizeUpDown.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.outStepSizeUpDown.Maximum = new decimal(new int[] {
            50,
            0,
            0,
            0});
            this.outStepSizeUpDown.Name = "outStepSizeUpDown";
            this.outStepSizeUpDown.Size = new System.Drawing.Size(91, 27);
            this.outStepSizeUpDown.TabIndex = 2;
            this.outStepSizeUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.outStepSizeUpDown.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.outStepSizeUpDown.Value = new decimal(new int[] {
            2,
            0,
            0,
            0});
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.Location = new System.Drawing.Point(5, 133);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(114, 18);
            this.label12.TabIndex = 0;
            this.label12.Text = "Simpl.alg.param";
            // 
            // lblViewScale
            // 
            this.lblViewScale.AutoSize = true;
            this.lblViewScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblViewScale.Location = new System.Drawing.Point(5, 30);
            this.lblViewScale.Name = "lblViewScale";
            this.lblViewScale.Size = new System.Drawing.Size(80, 18);
            this.lblViewScale.TabIndex = 14;
            this.lblViewScale.Text = "ViewScale:";
            // 
            // viewScaleBox
            // 
            this.viewScaleBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.viewScaleBox.Increment = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.viewScaleBox.Location = new System.Drawing.Point(37, 50);
            this.viewScaleBox.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.viewScaleBox.Maximum = new decimal(new int[] {
            500000,
            0,
            0,
            0});
            this.viewScaleBox.Name = "viewScaleBox";
            this.viewScaleBox.Size = new System.Drawing.Size(85, 24);
            this.viewScaleBox.TabIndex = 13;
            this.viewScaleBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.viewScaleBox.UpDownAlign = System.Windows.Forms.LeftRightAlignment.Left;
            this.viewScaleBox.Value = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            // 
            // btnSetViewScale
            // 
            this.btnSetViewScale.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnSetViewScale.Location = new System.Drawing.Point(125, 50);
            this.btnSetViewScale.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnSetViewScale.Name = "btnSetViewScale";
            this.btnSetViewScale.Size = new System.Drawing.Size(55, 28);
            this.btnSetViewScale.TabIndex = 15;
            this.btnSetViewScale.Text = "Set";
            this.btnSetViewScale.UseVisualStyleBackColor = true;
            this.btnSetViewScale.Click += new System.EventHandler(this.BtnSetViewScaleClick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.AliceBlue;
            this.panel1.Controls.Add(this.btnSetViewScale);
            this.panel1.Controls.Add(this.lblScale);
            this.panel1.Controls.Add(this.lblCurScale);
            this.panel1.Controls.Add(this.viewScaleBox);
            this.panel1.Controls.Add(this.lblViewScale);
            this.panel1.Location = new System.Drawing.Point(0, 31);
            this.panel1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(184, 83);
            this.panel1.TabIndex = 16;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(1232, 889);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlOutParams);
            this.Controls.Add(this.pnlParam);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "MainForm";
            this.Text = "MapSimplify";
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlParam.ResumeLayout(false);
            this.pnlParam.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.segmentSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.coefUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lineErrUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.angleUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.stepSizeUpDown)).EndInit();
            this.pnlOutParams.ResumeLayout(false);
            this.pnlOutParams.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtBoxOutScale)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.simplfAlgmParamUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outStepSizeUpDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewScaleBox)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Turns each part of every polyline record into its own vertex list, with weight 1.0 and
        /// the black color index. A file of any other shape type yields a map with one color and no
        /// units. If reading throws, the finally block still closes and disposes the shapefile, and
        /// the exception passes to the caller.
        /// </summary>
        private MapData OpenShapefile(string path)
        {
            var newMapData = new MapData();
            // The returned index is stored in every vertex; Display later looks it up in
            // GetAllMapColors().
            int black = newMapData.AddMapColor(Color.Black, "Subject borders");
            var shapeFile = new ShapeFile(path);
            try
            {
                if (shapeFile.ShapeType == ShapeType.PolyLine)
                {
                    var it = shapeFile.GetShapeFileEnumerator();
                    // Counts records rather than parts, so all three parts of the second record
                    // carry segNum 1.
                    int segNum = 0;
                    while (it.MoveNext())
                    {
                        var curLine = it.Current;
                        foreach (var curLinePart in curLine)
                        {
                            List<WeightedVertex> unit = new List<WeightedVertex>();
                            for (int j = 0; j < curLinePart.Length; j++)
                            {
                                // Each vertex stores its index within its own part and the index
                                // of its shape record; each part of a record is a unit of its own.
                                var wv = new WeightedVertex(curLinePart[j].X, curLinePart[j].Y, j, segNum, black, 1.0);
                                unit.Add(wv);
                            }
                            newMapData.VertexList.Add(unit);
                        }
                        segNum++;
                    }
                    it.Dispose();
                }
            }
            finally
            {
                shapeFile.Close();
                shapeFile.Dispose();
            }

            return newMapData;
        }

        /// <summary>
        /// If loading throws, the message is shown and the method returns before any state changes,
        /// so the previous map and view stay in place.
        /// </summary>
        private void OpenMenuItemClick(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                try
                {
                    _inputMap = OpenShapefile(openFileDialog1.FileName);
                }
                catch (Exception exept)
                {
                    MessageBox.Show(this, "Error : " + exept.Message);
                    return;
                }

                _fileName = Path.GetFileName(openFileDialog1.FileName);
                Text = string.Format("MapsSimplify    {0} ", _fileName);
                // Clears the distance and time readouts left over from the previous file's
                // results.
                lblGhD.Text = "";
                lblTime.Text = string.Empty;
                double minX, maxX, maxY, minY;
                // The scale is fitted to the axis whose extent per pixel is larger, leaving a
                // 40-pixel margin. Example: an 8000 by 4000 extent in an 840 by 950 box gives 9.52
                // against 4.21, so the width branch sets Scale to 8000 / 800 = 10 map units per
                // pixel. InitG receives 1 on the width branch and 2 on the height branch.
                List<Vertex> allVertices = _inputMap.GetAllVertices();
                MinMaxValues.Compute(allVertices, out minX, out maxX, out maxY, out minY);
                var g = CreateGraphics();
                //определяем разницу координат и коэффициент сжатия (растяжения)
                //чтобы карта легла в отведенную ей область рисования
                if ((maxX - minX) / pictureBox1.Width > (maxY - minY) / pictureBox1.Height)
                {
                    _state.Scale = (maxX - minX) / (pictureBox1.Width - 40);
                    _state.InitG(g, 1);
                }
                else
                {
                    _state.Scale = (maxY - minY) / (pictureBox1.Height - 40);
                    _state.InitG(g, 2);
                }
                g.Dispose();
                 
                _currentScale = Math.Truncate(_state.Scale * _state.PixelPerMm);
                lblScale.Text = _currentScale.ToString(CultureInfo.InvariantCulture); 
                // The view origin starts at the top-left corner of the extent (minX, maxY); the
                // Def* copies are what Fit image restores.
                _state.CenterX = minX;
                _state.CenterY = maxY;
                _state.DefscaleX = maxX - minX;
                _state.DefscaleY = maxY - minY;
                _state.DefCenterX = minX;
                _state.DefCenterY = maxY;
                _state.ShowOne = true;
                //удаляем ненужный пункт меню, который показывает очищенную карту
                while (ViewToolStripMenuItem.DropDownItems.Count > MenuViewItemsNumber)
                {
                    ViewToolStripMenuItem.DropDownItems.RemoveAt(ViewToolStripMenuItem.DropDownItems.Count - 1);
                }
                //нажата кнопка "open", поэтому будем отображать входные данные
                ShowInputMapToolStripMenuItem.Checked = true;
                //очищаем предыдущие выходные данные
                _outMaps = new List<MapData>();
                //запуск перерисовки
                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Writes only the last output map with BinaryFormatter; FileMode.Create overwrites an
        /// existing file, and any failure is shown in a message box instead of being thrown.
        /// </summary>
        private void SaveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_outMaps.Count == 0)
            {
                MessageBox.Show("нет данных для сохранения");
                return;
            }

            if (saveFileDialog1.ShowDialog() != DialogResult.OK) return;

            try
            {
                var formatter = new BinaryFormatter();
                using (Stream s = new FileStream(saveFileDialog1.FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    formatter.Serialize(s, _outMaps[_outMaps.Count-1]);
                }
            }
            catch (Exception exept)
            {
                MessageBox.Show(exept.Message, "Ошибка");
            }
        }

        private void ExitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.Application.Exit();
        }


        /// <summary>
        /// Only marks weights on _inputMap; it creates no output map or menu item. After the
        /// redraw, the marks show as colored squares when only one map is displayed.
        /// </summary>
        private void MarkAnglesAndLinesMenuItemClick(object sender, EventArgs e)
        {
            double lineDeviation, step, angle, segmentLength;
            PrepareParametrs(out lineDeviation, out step, out angle, out segmentLength);
            // Configures the RelationSide strategy with the inhibition coefficient, the angle
            // tolerance in degrees and the step already converted to map units.
            IAngleTolerance angleToleranceStrategy = new RelationSide();
            angleToleranceStrategy.Coef = (double)coefUpDown.Value;
            angleToleranceStrategy.InitAngleTolerance = angle;
            angleToleranceStrategy.StepSize = step;
            Preprocessing.StraightLineSearch(ref _inputMap, lineDeviation, step, angle, angleToleranceStrategy);
            pictureBox1.Invalidate(); 
        }


        /// <summary>
        /// Clears old weights first so that marks from an earlier run cannot carry into this one.
        /// It also drops earlier outputs and their menu items, so the new result lands at
        /// _outMaps[0], where processing looks for it. The stopwatch times only the
        /// mark-remove-correct chain.
        /// </summary>
        private void BtnPreprocessingClick(object sender, EventArgs e)
        {
            _inputMap.ClearWeights();
            if (_outMaps.Count > 0)
            {
                _outMaps.Clear();
                while (ViewToolStripMenuItem.DropDownItems.Count > MenuViewItemsNumber)
                {
                    ViewToolStripMenuItem.DropDownItems.RemoveAt(ViewToolStripMenuItem.DropDownItems.Count - 1);
                }
            }
            
            //запускаем таймер
            _workTime.Reset();
            _workTime.Start();
            MarkRemoveCorrectToolStripMenuItemClick(sender, e);
            _workTime.Stop();
            lblTime.Text =  _workTime.ElapsedMilliseconds.ToString();
        }

        /// <summary>
        /// Converts on-screen millimetres to map units by multiplying by the view scale and
        /// truncating; the angle stays in degrees. With the defaults at view scale 1000: deviation
        /// 0.25 gives 250, step 2 gives 2000, and edge length 12 gives 12000.
        /// </summary>
        private void PrepareParametrs(out double lineDeviation, out double step, out double angle, out double segmentLength)
        {
            double viewScale = Convert.ToDouble(viewScaleBox.Value);
            lineDeviation = Convert.ToDouble(lineErrUpDown.Value) * viewScale;
            lineDeviation =Math.Truncate(lineDeviation);
            step = Convert.ToDouble(stepSizeUpDown.Value) * viewScale;
            step =Math.Truncate(step);
            angle = Convert.ToDouble(angleUpDown.Value);
            segmentLength = Convert.ToDouble(segmentSizeUpDown.Value) * viewScale;
            segmentLength = Math.Truncate(segmentLength);
        }

        /// <summary>
        /// Uses whatever weights _inputMap already has, normally from Mark angles, then removes
        /// points and corrects angles. It appends the result without CheckPointWeights and without
        /// a redraw. If no output existed yet, this result becomes _outMaps[0] and feeds
        /// processing.
        /// </summary>
        private void rightAngleCorrectionToolStripMenuItem_Click(object sender, EventArgs e)
        {
            MapData mapData2 = Preprocessing.RemovePointsInStraightLineSgments(_inputMap);
            var angle = Convert.ToDouble(angleUpDown.Value);
            _outMaps.Add( RightAngleCorrection.Run(mapData2, angle));
            //добавляется пункт меню для показа результата входящего алгоритма
            var item = new ToolStripMenuItem("After right angle correction")
            {
                Checked = false,
                CheckOnClick = true
            };
            item.CheckedChanged += MenuItemCheck;
            ViewToolStripMenuItem.DropDownItems.Add(item);
        }


        //выполнение Mark-remove-correct
        private void MarkRemoveCorrectToolStripMenuItemClick(object sender, EventArgs e)
        {
            // The order matters: StraightLineSearch writes the weights that
            // RemovePointsInStraightLineSgments reads, correction runs on that reduced map, and
            // CheckPointWeights then works with the edge length. When called from the menu rather
            // than the button, earlier outputs are not cleared, so this result is appended and
            // _outMaps[0] stays the older map.
            double lineDeviation, step, angle, segmentLength;
            PrepareParametrs(out lineDeviation, out step, out angle, out segmentLength);
            IAngleTolerance angleToleranceStrategy = new RelationSide();
            angleToleranceStrategy.Coef = (double)coefUpDown.Value;
            angleToleranceStrategy.InitAngleTolerance = angle;
            angleToleranceStrategy.StepSize = step;
            Preprocessing.StraightLineSearch(ref _inputMap, lineDeviation, step, angle, angleToleranceStrategy);
            MapData mapData2 = Preprocessing.RemovePointsInStraightLineSgments(_inputMap);
            MapData mapData3 = RightAngleCorrection.Run(mapData2, angle);
            Preprocessing.CheckPointWeights(ref mapData3, segmentLength);
            _outMaps.Add(mapData3);
            //добавляется пункт меню для показа результата входящего алгоритма
            var item = new ToolStripMenuItem("After right angle correction")
            {
                Checked = false,
                CheckOnClick = true
            };
            item.CheckedChanged += MenuItemCheck;
            ViewToolStripMenuItem.DropDownItems.Add(item);
            lblGhD.Text = "";
            pictureBox1.Invalidate();
            
        }

        /// <summary>
        /// Paint reads every item's Checked state, so redrawing is all a toggle needs.
        /// </summary>
        private void MenuItemCheck(object sender, EventArgs e)
        {
            pictureBox1.Invalidate();
        }

        private void FitImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Restores the extent saved by the last Open without the 40-pixel margin used there,
            // so the map fills the box edge to edge on its limiting axis.
            _state.Scale = Math.Max(_state.DefscaleX / pictureBox1.Width, _state.DefscaleY / pictureBox1.Height);
            _state.CenterX = _state.DefCenterX;
            _state.CenterY = _state.DefCenterY;
            
            _currentScale = Math.Truncate(_state.Scale * _state.PixelPerMm);
            lblScale.Text = _currentScale.ToString(CultureInfo.InvariantCulture);
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Draws each unit as a polyline. When exactly one map is shown, segments are colored by
        /// vertex weights: CornflowerBlue when both ends are negative, otherwise the unit's
        /// first-vertex color. Squares of 3 by 3 mark weights -2, -90 and -5. Only the start point
        /// of each segment is tested, so a unit's last vertex never gets a square. With several
        /// maps shown, each map uses the single pen passed in.
        /// </summary>
        private void Display(Graphics g, MapData md, Pen pen)
        {
            foreach (List<WeightedVertex> unit in md.VertexList)
            {
                //задаем цвет для сегмента по цвету начальной точки сегмента
                if (unit.Count == 0) continue;
                int colorUnit = unit[0].VColor;
                //рисуем ломаную, проводя линии по всем точкам
                for (int point = 0; point < unit.Count - 1; point++)
                {
                    // The box's bottom pixel row is passed so that GetPoint can place screen y
                    // relative to it.
                    var p1 = _state.GetPoint(unit[point], pictureBox1.Height - 1);
                    var p2 = _state.GetPoint(unit[point + 1], pictureBox1.Height - 1);
                    if (_state.ShowOne)
                    {
                        //для точек имеющих вес < 0 задаем один цвет
                        if (unit[point].Weight < 0 && unit[point + 1].Weight < 0)
                        {
                            g.DrawLine(new Pen(Color.CornflowerBlue), p1, p2);
                        }
                        else
                        {
                            g.DrawLine(new Pen(md.GetAllMapColors()[colorUnit]), p1,p2);
                        }

                        // Comparing against Double.Epsilon means the weight must be exactly -2; a
                        // computed value near -2 gets no marker.
                        if (Math.Abs(unit[point].Weight + 2) < Double.Epsilon)
                        {
                            //для точек по которым пройдет прямой угол (ThRightAngle)
                            g.FillRectangle(new SolidBrush(Color.Goldenrod), p1.X, p1.Y, 3, 3);
                        }
                        if (Math.Abs(unit[point].Weight + 90) < Double.Epsilon)
                        {
                            //для прямых углов (90 град)
                            g.FillRectangle(new SolidBrush(Color.DarkGreen), p1.X, p1.Y, 3, 3);   //зеленый
                        }
                        if (Math.Abs(unit[point].Weight + 5) < Double.Epsilon)
                        {
                            //точки, которые лежат на прямой
                            g.FillRectangle(new SolidBrush(Color.MediumSpringGreen), p1.X, p1.Y, 3, 3);
                        }
                    }
                    else g.DrawLine(pen, p1, p2);
                   
                }

            }
        }

        //отображение карты
        private void pictureBox1_Paint(object sender, PaintEventArgs e)
        {
            // Counts checked items among all View entries; Fit image and Target scale never
            // toggle, so in practice only Show input object and the result items count.
            int countItemsChecked = ViewToolStripMenuItem.DropDownItems.Cast<ToolStripMenuItem>().Count(item => item.Checked);
            //если пользователь выбрал одну карту - режим одной карты
            _state.ShowOne = countItemsChecked == 1;
            Graphics g = e.Graphics;
            g.Clear(Color.White);
            Pen pen = new Pen(Color.Black, 1.5f);
            var penArray =
                new[]
            {
                new Pen(Color.Red, 1.5f), new Pen(Color.DarkBlue, 1.5f), new Pen(Color.DarkOrchid, 1.5f),
                new Pen(Color.Orange, 1.5f)
            };
            // Index 0 is Show input object, which InitializeComponent places first.
            var item = (ToolStripMenuItem)ViewToolStripMenuItem.DropDownItems[0];

            if (item.Checked)
            {
                //отрисовка исходного слоя
                Display(g, _inputMap, pen);
                
            }
            if (_outMaps.Count == 0) return;

            //отрисовка всех выходных данных
            int indexColor = 0;
            // Item i shows _outMaps[i - 3], so item 4 shows _outMaps[1]. Pens cycle through four
            // colors, so the fifth checked result reuses red.
            for (int i = MenuViewItemsNumber; i < ViewToolStripMenuItem.DropDownItems.Count; i++)
            {
                var currentItem = (ToolStripMenuItem)ViewToolStripMenuItem.DropDownItems[i];

                if (!currentItem.Checked) continue;

                var mapData = _outMaps[i - MenuViewItemsNumber];
                Display(g, mapData, penArray[indexColor]);
                indexColor++;
                if (indexColor == 4) indexColor = 0;
            }
            g.Flush();
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Sizes the picture box from the form size minus fixed offsets for the left panels and
            // the menu.
            pictureBox1.Width = Width - 166;
            pictureBox1.Height = Height - 78;
            pictureBox1.Invalidate();
        }

        private void pictureBox1_MouseMove(object sender, MouseEventArgs e)
        {
            // Pans while the left button is held. The pixel change is multiplied by Scale to get
            // map units: dragging 10 px right at Scale 10 lowers CenterX by 100. Y has the
            // opposite sign because screen y grows downward. Redrawing waits until MouseUp.
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                _state.CenterX += (_state.Mousex - e.X)*_state.Scale;
                _state.CenterY -= (_state.Mousey - e.Y)*_state.Scale;
                _state.Mousex = e.X;
                _state.Mousey = e.Y;
            }
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // Stores the drag anchor that MouseMove measures against.
            _state.Mousex = e.X;
            _state.Mousey = e.Y;
        }

        //зум для pictureBox1
        private void pictureBox1_MouseWheel(object sender, MouseEventArgs e)
        {
            // Turning the wheel away from the user gives -1, toward the user gives 1, and a zero
            // delta gives 0; Zoom receives this with the box size, and the displayed scale is then
            // recomputed.
            int direction = 0;
            if (e.Delta > 0)
                direction = -1;
            else
                if (e.Delta < 0)
                    direction = 1;
            
            _state.Zoom(direction, pictureBox1.Width , pictureBox1.Height);

            _currentScale = Math.Truncate(_state.Scale * _state.PixelPerMm);
            lblScale.Text = _currentScale.ToString(CultureInfo.InvariantCulture);
           
            pictureBox1.Invalidate();
        }

        private void pictureBox1_MouseEnter(object sender, EventArgs e)
        {
            // Wheel events go to the focused control, so the box takes focus when the pointer
            // enters it.
            if (!pictureBox1.Focused) pictureBox1.Focus();
        }

        private void pictureBox1_MouseLeave(object sender, EventArgs e)
        {
            // Gives focus back to the parent on leave so the wheel reaches the form's other
            // controls again.
            if (pictureBox1.Focused) pictureBox1.Parent.Focus();
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            // Shows the result of a pan; MouseMove only updates _state.
            pictureBox1.Invalidate();
        }

        /// <summary>
        /// Processing needs at least one output map, since every path reads _outMaps[0].
        /// </summary>
        private bool CheckInputData()
        {
            if (_inputMap == null)
            {
                MessageBox.Show("Please, load data");
                return false;
            }
            if (_outMaps.Count < 1)
            {
                MessageBox.Show("Please do Mark-remove-correct");
                return false;
            }
             
           return true;
            
        }


        private void BtnProcessClick(object sender, EventArgs e) 
        {
            // algmParam is output scale times the simplification parameter, truncated: the
            // defaults give 4000 * 0.5 = 2000. Only the Douglas and Li branches use this value;
            // the ortho paths compute their own.
            double outScale =  Convert.ToDouble(txtBoxOutScale.Text);
            var  algmParam =Math.Truncate(outScale * Convert.ToDouble(simplfAlgmParamUpDown.Value));
           
            if (!CheckInputData()) return;
            //запускаем таймер
            _workTime.Reset();
            _workTime.Start();           
            //использовать алгоритм DoglasPeucker
            if (rrBtnDouglas.Checked)
            {
                // The single-algorithm branches clone _outMaps[0] so the preprocessing result
                // stays unchanged. The ortho branches pass _outMaps[0] itself to Process2 or
                // Process3. The radio buttons share one group, so only one branch runs.
                MapData mapData = _outMaps[0].Clone();
                ISimplificationAlgm algm = new DouglasPeuckerAlgm();
                DoSimplification(mapData, algm, algmParam, "After DouglasPeucker");
            }
            //использовать алгоритм c LiOpenshawAlgm
            if (rBtnLi.Checked)
            {
                MapData mapData = _outMaps[0].Clone();
                ISimplificationAlgm algm = new LiOpenshawAlgm();
                DoSimplification(mapData, algm, algmParam, "After LiOpenshaw");
            }
            if (rBtnOrthoLi.Checked)
            {
                ISimplificationAlgm algm = new LiOpenshawAlgm(); 
                MinMaxStepSimplificationProcess(algm);
            }
           
            if (rBtnOrthoDouglas.Checked)
            {
                ISimplificationAlgm algm = new DouglasPeuckerAlgm(); 
                MinMaxStepSimplificationProcess(algm);
            }
            if (rBtnOrthoLiDouglas.Checked)
            {
                MinMaxStepSimplificationProcess3();
            }
            // The elapsed time includes postprocessing when that box is checked.
            _workTime.Stop();
            lblTime.Text = _workTime.ElapsedMilliseconds.ToString();
        }

        /// <summary>
        /// Runs the algorithm on each unit over its full index range, with the last index passed by
        /// ref. A unit left with two points for which IsUniquePoint returns true is emptied, and
        /// Display skips empty units. The appended map gets its menu item, and lblGhD shows its
        /// GenHausdorfDistance from _outMaps[0], rounded to three decimals.
        /// </summary>
        private void DoSimplification(MapData map, ISimplificationAlgm algm, double algmParam, string menuItemName)
        {
            foreach (List<WeightedVertex> unit in map.VertexList)
            {
                int count = unit.Count - 1;
                algm.Run(unit, 0, ref count, algmParam);
                if (unit.Count == 2 && MinToMaxStepSimplification.IsUniquePoint(map, unit))
                {
                    unit.Clear();
                }
            }
            _outMaps.Add(map);
            //добавляется пункт меню для показа результата
            var item = new ToolStripMenuItem(menuItemName)
            {
                Checked = false,
                CheckOnClick = true
            };
            item.CheckedChanged += MenuItemCheck;
            ViewToolStripMenuItem.DropDownItems.Add(item);
            double h90 = GenHausdorfDistance.Get(_outMaps[0], _outMaps[_outMaps.Count - 1]);
            lblGhD.Text = Math.Round(h90, 3).ToString(CultureInfo.InvariantCulture);
        }

        private void targetScaleToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(txtBoxOutScale.Text))
            {
                MessageBox.Show("Задайте целевой масштаб. ");
                return;
            }
            // Scale is chosen so that Scale * PixelPerMm comes close to the target. If PixelPerMm
            // were 3.5, a target of 4000 gives round(1142.86) = 1143, and 1143 * 3.5 = 4000.5
            // displays as 4000.
            double targetScale = double.Parse(txtBoxOutScale.Text);
            _state.Scale = Math.Round(targetScale / _state.PixelPerMm);
            _currentScale = Math.Truncate(_state.Scale * _state.PixelPerMm);
            lblScale.Text = _currentScale.ToString(CultureInfo.InvariantCulture);
            pictureBox1.Invalidate();
        }

        private void MinMaxStepSimplificationProcess(ISimplificationAlgm algm)
        {
            // Output-side distances use the output scale rather than the view scale: the default
            // step is 2 * 4000 = 8000 and the parameter is 0.5 * 4000 = 2000.
            double outScale = Convert.ToDouble(txtBoxOutScale.Text);
            double outStep = Convert.ToDouble(outStepSizeUpDown.Value) * outScale;
            outStep =Math.Truncate(outStep);
            double algmParam = outScale * Convert.ToDouble(simplfAlgmParamUpDown.Value);
            algmParam = Math.Truncate(algmParam);
            var map = _outMaps[0];
            _outMaps.Add(MinToMaxStepSimplification.Process2(map, algmParam, outStep, algm));
            // The distance is taken before postprocessing, so lblGhD reflects the simplification
            // result only.
            double h90 = GenHausdorfDistance.Get(map, _outMaps[_outMaps.Count - 1]);
            lblGhD.Text = Math.Round(h90, 3).ToString(CultureInfo.InvariantCulture);
            //добавляется пункт меню для показа результата
            var algmName = algm.ToString();
            algmName = algmName.Substring(16); //удаляем имя библиотеки из строки
            var item = new ToolStripMenuItem("After simplification Ortho" + algmName)
            {
                Checked = false,
                CheckOnClick = true
            };
            item.CheckedChanged += MenuItemCheck;
            ViewToolStripMenuItem.DropDownItems.Add(item);
            // Clears the new map's weights whether or not postprocessing follows, so any later
            // StraightLineSearch starts from clean weights.
            _outMaps[_outMaps.Count - 1].ClearWeights();
            if (chBoxPostProcess.Checked)
            {
                // Appends a further map, and the menu item that follows it keeps maps and items
                // paired.
                DoPostProcessing(outScale);
                //добавляется пункт меню для показа результата
                item = new ToolStripMenuItem("After postprocessing")
                {
                    Checked = false,
                    CheckOnClick = true
                };
                item.CheckedChanged += MenuItemCheck;
                ViewToolStripMenuItem.DropDownItems.Add(item);
                pictureBox1.Invalidate();
            }
        }

        private void MinMaxStepSimplificationProcess3()
        {
            double outScale = Convert.ToDouble(txtBoxOutScale.Text);
            double outStep = Convert.ToDouble(outStepSizeUpDown.Value) * outScale;
            outStep = Math.Truncate(outStep);
            double algmParam = outScale * Convert.ToDouble(simplfAlgmParamUpDown.Value);
            algmParam = Math.Truncate(algmParam);
            
            // The edge length is scaled by the view scale, like the preprocessing edge length, not
            // by the output scale; the defaults give 12 * 1000 = 12000.
            double segment = Convert.ToDouble(segmentSizeUpDown.Value) * Convert.ToDouble(viewScaleBox.Value);
            segment = Math.Truncate(segment);
            var map = _outMaps[0];
            _outMaps.Add(MinToMaxStepSimplification.Process3(map, algmParam, outStep, segment));
            double h90 = GenHausdorfDistance.Get(map, _outMaps[_outMaps.Count - 1]);
            lblGhD.Text = Math.Round(h90, 3).ToString(CultureInfo.InvariantCulture);
            //добавляется пункт меню для показа результата
            var item = new ToolStripMenuItem("After simplification OrthoLiDouglas")
            {
                Checked = false,
                CheckOnClick = true
            };
            item.CheckedChanged += MenuItemCheck;
            ViewToolStripMenuItem.DropDownItems.Add(item);
            
            if (chBoxPostProcess.Checked)
            {
                // Here weights are cleared only when postprocessing runs, so without it the
                // simplified map keeps whatever weights Process3 left.
                _outMaps[_outMaps.Count - 1].ClearWeights(); 
                DoPostProcessing(outScale);
                //добавляется пункт меню для показа результата
                item = new ToolStripMenuItem("After postprocessing")
                {
                    Checked = false,
                    CheckOnClick = true
                };
                item.CheckedChanged += MenuItemCheck;
                ViewToolStripMenuItem.DropDownItems.Add(item);
                pictureBox1.Invalidate();
            }
        }

        /// <summary>
        /// Reuses the preprocessing controls but scales them by the output scale: deviation 0.25 *
        /// 4000 = 1000 and step 2 * 4000 = 8000. StraightLineSearch rewrites the weights of the
        /// last output map in place before the corrected copy is appended. Unlike preprocessing, no
        /// CheckPointWeights step follows.
        /// </summary>
        private void DoPostProcessing(double outScale)
        {
            double lineDeviation = Convert.ToDouble(lineErrUpDown.Value) * outScale;
            lineDeviation =Math.Truncate(lineDeviation);
            double step = Convert.ToDouble(stepSizeUpDown.Value) * outScale;
            step = Math.Truncate(step);
            var angle = Convert.ToDouble(angleUpDown.Value);
            IAngleTolerance angleToleranceStrategy = new RelationSide();
            angleToleranceStrategy.Coef = (double)coefUpDown.Value;
            angleToleranceStrategy.InitAngleTolerance = angle;
            angleToleranceStrategy.StepSize = step;

            var mapData = _outMaps[_outMaps.Count-1]; 
            Preprocessing.StraightLineSearch(ref mapData, lineDeviation, step, angle, angleToleranceStrategy);
            mapData = Preprocessing.RemovePointsInStraightLineSgments(mapData); 
            _outMaps.Add(RightAngleCorrection.Run(mapData, angle));
        }

        /// <summary>
        /// Menu route to the ortho plus Douglas-Peucker path; unlike the Process button, it does
        /// not time the run.
        /// </summary>
        private void withDouglasPeuckerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckInputData()) return;
            ISimplificationAlgm algm = new DouglasPeuckerAlgm();
            MinMaxStepSimplificationProcess(algm);
        }

        private void withLiOpenshawToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (!CheckInputData()) return;
            ISimplificationAlgm algm = new LiOpenshawAlgm();
            MinMaxStepSimplificationProcess(algm);
        }

        /// <summary>
        /// Also note that viewScaleBox feeds PrepareParametrs and the edge length directly, so
        /// changing it alters preprocessing distances even without pressing Set.
        /// </summary>
        private void BtnSetViewScaleClick(object sender, EventArgs e)
        {
            //если размеры какие нибудь мелкие, то масштаб устанавливать нельзя
            if (viewScaleBox.Text.Length <= 2)
            {
                MessageBox.Show(@"Задайте масштаб. ");
                return;
            }

            double viewScale = double.Parse(viewScaleBox.Text);
            // Same rounding as Target scale: with PixelPerMm 3.5, a view scale of 1000 gives Scale
            // 286 and a displayed 1001.
            _state.Scale = Math.Round(viewScale / _state.PixelPerMm);
            _currentScale = Math.Truncate(_state.Scale*_state.PixelPerMm);
            lblScale.Text = _currentScale.ToString(CultureInfo.InvariantCulture);
            pictureBox1.Invalidate();
        }

        private void exportToTextFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string OutFileName = string.Format("{0}_{1}_{2}{3}", _fileName, txtBoxOutScale.Value, outStepSizeUpDown.Value, ".txt");
            if (_outMaps.Count < 1)
            {
                MessageBox.Show("Please do preprocessing!!!");
                return;
            }
            // Uses the last output map.
            _outMaps[_outMaps.Count-1].ExportToTxtFile(OutFileName);
        }

        private void exportWithWeightsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if  (_outMaps.Count < 1)
            {
                MessageBox.Show("Please do preprocessing!!!");
                return;
            }

            string OutFileName = string.Format("{0}_{1}_{2}_{3}_{4}", _fileName, viewScaleBox.Text, stepSizeUpDown.Value, angleUpDown.Value,"Preproc.txt");
            double segment = Math.Truncate(Convert.ToDouble(segmentSizeUpDown.Value)*double.Parse(viewScaleBox.Text));
            _outMaps[0].ExportToTxtFileAfterPreprocess(OutFileName, segment);
        }

        private void ExportWithWeightsAfterProcessClick(object sender, EventArgs e)
        {
            // Requires two maps, which means preprocessing plus at least one processing result.
            if (_outMaps.Count < 2)
            {
                MessageBox.Show("Please do preprocessing and processing!!!");
                return;
            }
            string OutFileName = string.Format("{0}_{1}_{2}_{3}", _fileName, txtBoxOutScale.Value, outStepSizeUpDown.Value, "AfterProcWeights.txt");

            //выбираем одну из обработанных карт
            _outMaps[_outMaps.Count-1].ExportToTxtFileWithWeight(OutFileName);
        }
    }
}
