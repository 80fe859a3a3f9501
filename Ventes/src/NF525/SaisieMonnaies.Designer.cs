namespace Ventes.NF525
{
    partial class SaisieMonnaies
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.vLabel1 = new ZalvarenControl.VLabel();
            this.vSeparator1 = new ZalvarenControl.VSeparator();
            this.vB500 = new ZalvarenControl.VNumericUpDown();
            this.vSeparator2 = new ZalvarenControl.VSeparator();
            this.vLabel2 = new ZalvarenControl.VLabel();
            this.vSeparator3 = new ZalvarenControl.VSeparator();
            this.vLabel3 = new ZalvarenControl.VLabel();
            this.vLabel4 = new ZalvarenControl.VLabel();
            this.vP10 = new ZalvarenControl.VNumericUpDown();
            this.vLabel5 = new ZalvarenControl.VLabel();
            this.vB200 = new ZalvarenControl.VNumericUpDown();
            this.vLabel6 = new ZalvarenControl.VLabel();
            this.vP5 = new ZalvarenControl.VNumericUpDown();
            this.vLabel7 = new ZalvarenControl.VLabel();
            this.vB100 = new ZalvarenControl.VNumericUpDown();
            this.vLabel8 = new ZalvarenControl.VLabel();
            this.vB50 = new ZalvarenControl.VNumericUpDown();
            this.vLabel9 = new ZalvarenControl.VLabel();
            this.vB20 = new ZalvarenControl.VNumericUpDown();
            this.vLabel10 = new ZalvarenControl.VLabel();
            this.vB10 = new ZalvarenControl.VNumericUpDown();
            this.vLabel11 = new ZalvarenControl.VLabel();
            this.vB5 = new ZalvarenControl.VNumericUpDown();
            this.vLabel12 = new ZalvarenControl.VLabel();
            this.vP2 = new ZalvarenControl.VNumericUpDown();
            this.vLabel13 = new ZalvarenControl.VLabel();
            this.vP1 = new ZalvarenControl.VNumericUpDown();
            this.vSeparator4 = new ZalvarenControl.VSeparator();
            this.vLabel16 = new ZalvarenControl.VLabel();
            this.vPC10 = new ZalvarenControl.VNumericUpDown();
            this.vLabel15 = new ZalvarenControl.VLabel();
            this.vPC20 = new ZalvarenControl.VNumericUpDown();
            this.vLabel14 = new ZalvarenControl.VLabel();
            this.vPC50 = new ZalvarenControl.VNumericUpDown();
            this.vSeparator5 = new ZalvarenControl.VSeparator();
            this.vLabel17 = new ZalvarenControl.VLabel();
            this.vLabel18 = new ZalvarenControl.VLabel();
            this.vPC1 = new ZalvarenControl.VNumericUpDown();
            this.vLabel19 = new ZalvarenControl.VLabel();
            this.vPC2 = new ZalvarenControl.VNumericUpDown();
            this.vLabel20 = new ZalvarenControl.VLabel();
            this.vPC5 = new ZalvarenControl.VNumericUpDown();
            this.vTotal = new LienSGBDM.UIs.SchemaNumericUpDown();
            this.fileGestionCaisse = new LienSGBDM.UIs.FileSchema(this.components);
            this.vSeparator6 = new ZalvarenControl.VSeparator();
            this.vLabel28 = new ZalvarenControl.VLabel();
            this.avMonnaies = new AvTextBox.AvRechFile();
            this.vCheckTotal = new ZalvarenControl.VCheckBox();
            this.vLabel21 = new ZalvarenControl.VLabel();
            this.vB1000 = new ZalvarenControl.VNumericUpDown();
            this.SuspendLayout();
            // 
            // vLabel1
            // 
            this.vLabel1.Location = new System.Drawing.Point(5, 35);
            this.vLabel1.Name = "vLabel1";
            this.vLabel1.Size = new System.Drawing.Size(117, 15);
            this.vLabel1.TabIndex = 2;
            this.vLabel1.Text = "Billets";
            // 
            // vSeparator1
            // 
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.InverseColor = true;
            this.vSeparator1.Location = new System.Drawing.Point(126, 68);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(10, 204);
            this.vSeparator1.TabIndex = 3;
            this.vSeparator1.TabStop = false;
            this.vSeparator1.VerticalSeparator = true;
            // 
            // vB500
            // 
            this.vB500.BackColor = System.Drawing.SystemColors.Window;
            this.vB500.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB500.Location = new System.Drawing.Point(64, 94);
            this.vB500.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB500.Name = "vB500";
            this.vB500.Size = new System.Drawing.Size(58, 20);
            this.vB500.TabIndex = 6;
            this.vB500.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vSeparator2
            // 
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.InverseColor = true;
            this.vSeparator2.Location = new System.Drawing.Point(8, 54);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(115, 10);
            this.vSeparator2.TabIndex = 4;
            this.vSeparator2.TabStop = false;
            // 
            // vLabel2
            // 
            this.vLabel2.Location = new System.Drawing.Point(5, 94);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(46, 20);
            this.vLabel2.TabIndex = 5;
            this.vLabel2.Text = "500";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vSeparator3
            // 
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.InverseColor = true;
            this.vSeparator3.Location = new System.Drawing.Point(143, 54);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new System.Drawing.Size(119, 8);
            this.vSeparator3.TabIndex = 21;
            this.vSeparator3.TabStop = false;
            // 
            // vLabel3
            // 
            this.vLabel3.Location = new System.Drawing.Point(142, 35);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(123, 16);
            this.vLabel3.TabIndex = 20;
            this.vLabel3.Text = "Pièces";
            // 
            // vLabel4
            // 
            this.vLabel4.Location = new System.Drawing.Point(142, 70);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(46, 17);
            this.vLabel4.TabIndex = 22;
            this.vLabel4.Text = "10";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vP10
            // 
            this.vP10.BackColor = System.Drawing.SystemColors.Window;
            this.vP10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vP10.Location = new System.Drawing.Point(205, 68);
            this.vP10.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vP10.Name = "vP10";
            this.vP10.Size = new System.Drawing.Size(58, 20);
            this.vP10.TabIndex = 23;
            this.vP10.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel5
            // 
            this.vLabel5.Location = new System.Drawing.Point(5, 124);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(46, 17);
            this.vLabel5.TabIndex = 7;
            this.vLabel5.Text = "200";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB200
            // 
            this.vB200.BackColor = System.Drawing.SystemColors.Window;
            this.vB200.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB200.Location = new System.Drawing.Point(64, 121);
            this.vB200.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB200.Name = "vB200";
            this.vB200.Size = new System.Drawing.Size(58, 20);
            this.vB200.TabIndex = 8;
            this.vB200.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel6
            // 
            this.vLabel6.Location = new System.Drawing.Point(142, 98);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(46, 17);
            this.vLabel6.TabIndex = 24;
            this.vLabel6.Text = "5";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vP5
            // 
            this.vP5.BackColor = System.Drawing.SystemColors.Window;
            this.vP5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vP5.Location = new System.Drawing.Point(205, 95);
            this.vP5.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vP5.Name = "vP5";
            this.vP5.Size = new System.Drawing.Size(58, 20);
            this.vP5.TabIndex = 25;
            this.vP5.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel7
            // 
            this.vLabel7.Location = new System.Drawing.Point(5, 150);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(46, 17);
            this.vLabel7.TabIndex = 9;
            this.vLabel7.Text = "100";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB100
            // 
            this.vB100.BackColor = System.Drawing.SystemColors.Window;
            this.vB100.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB100.Location = new System.Drawing.Point(64, 148);
            this.vB100.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB100.Name = "vB100";
            this.vB100.Size = new System.Drawing.Size(58, 20);
            this.vB100.TabIndex = 10;
            this.vB100.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel8
            // 
            this.vLabel8.Location = new System.Drawing.Point(5, 177);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(46, 17);
            this.vLabel8.TabIndex = 11;
            this.vLabel8.Text = "50";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB50
            // 
            this.vB50.BackColor = System.Drawing.SystemColors.Window;
            this.vB50.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB50.Location = new System.Drawing.Point(64, 176);
            this.vB50.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB50.Name = "vB50";
            this.vB50.Size = new System.Drawing.Size(58, 20);
            this.vB50.TabIndex = 12;
            this.vB50.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel9
            // 
            this.vLabel9.Location = new System.Drawing.Point(5, 204);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(46, 17);
            this.vLabel9.TabIndex = 13;
            this.vLabel9.Text = "20";
            this.vLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB20
            // 
            this.vB20.BackColor = System.Drawing.SystemColors.Window;
            this.vB20.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB20.Location = new System.Drawing.Point(64, 202);
            this.vB20.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB20.Name = "vB20";
            this.vB20.Size = new System.Drawing.Size(58, 20);
            this.vB20.TabIndex = 14;
            this.vB20.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel10
            // 
            this.vLabel10.Location = new System.Drawing.Point(5, 232);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(46, 17);
            this.vLabel10.TabIndex = 15;
            this.vLabel10.Text = "10";
            this.vLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB10
            // 
            this.vB10.BackColor = System.Drawing.SystemColors.Window;
            this.vB10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB10.Location = new System.Drawing.Point(64, 229);
            this.vB10.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB10.Name = "vB10";
            this.vB10.Size = new System.Drawing.Size(58, 20);
            this.vB10.TabIndex = 16;
            this.vB10.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel11
            // 
            this.vLabel11.Location = new System.Drawing.Point(5, 258);
            this.vLabel11.Name = "vLabel11";
            this.vLabel11.Size = new System.Drawing.Size(46, 17);
            this.vLabel11.TabIndex = 17;
            this.vLabel11.Text = "5";
            this.vLabel11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB5
            // 
            this.vB5.BackColor = System.Drawing.SystemColors.Window;
            this.vB5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB5.Location = new System.Drawing.Point(64, 256);
            this.vB5.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB5.Name = "vB5";
            this.vB5.Size = new System.Drawing.Size(58, 20);
            this.vB5.TabIndex = 18;
            this.vB5.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel12
            // 
            this.vLabel12.Location = new System.Drawing.Point(142, 124);
            this.vLabel12.Name = "vLabel12";
            this.vLabel12.Size = new System.Drawing.Size(46, 17);
            this.vLabel12.TabIndex = 26;
            this.vLabel12.Text = "2";
            this.vLabel12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vP2
            // 
            this.vP2.BackColor = System.Drawing.SystemColors.Window;
            this.vP2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vP2.Location = new System.Drawing.Point(205, 122);
            this.vP2.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vP2.Name = "vP2";
            this.vP2.Size = new System.Drawing.Size(58, 20);
            this.vP2.TabIndex = 27;
            this.vP2.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel13
            // 
            this.vLabel13.Location = new System.Drawing.Point(142, 151);
            this.vLabel13.Name = "vLabel13";
            this.vLabel13.Size = new System.Drawing.Size(46, 17);
            this.vLabel13.TabIndex = 28;
            this.vLabel13.Text = "1";
            this.vLabel13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vP1
            // 
            this.vP1.BackColor = System.Drawing.SystemColors.Window;
            this.vP1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vP1.Location = new System.Drawing.Point(205, 150);
            this.vP1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vP1.Name = "vP1";
            this.vP1.Size = new System.Drawing.Size(58, 20);
            this.vP1.TabIndex = 29;
            this.vP1.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vSeparator4
            // 
            this.vSeparator4.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator4.InverseColor = true;
            this.vSeparator4.Location = new System.Drawing.Point(269, 67);
            this.vSeparator4.Name = "vSeparator4";
            this.vSeparator4.Size = new System.Drawing.Size(8, 211);
            this.vSeparator4.TabIndex = 30;
            this.vSeparator4.TabStop = false;
            this.vSeparator4.VerticalSeparator = true;
            // 
            // vLabel16
            // 
            this.vLabel16.Location = new System.Drawing.Point(283, 124);
            this.vLabel16.Name = "vLabel16";
            this.vLabel16.Size = new System.Drawing.Size(46, 17);
            this.vLabel16.TabIndex = 37;
            this.vLabel16.Text = "10";
            this.vLabel16.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPC10
            // 
            this.vPC10.BackColor = System.Drawing.SystemColors.Window;
            this.vPC10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPC10.Location = new System.Drawing.Point(346, 122);
            this.vPC10.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vPC10.Name = "vPC10";
            this.vPC10.Size = new System.Drawing.Size(58, 20);
            this.vPC10.TabIndex = 38;
            this.vPC10.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel15
            // 
            this.vLabel15.Location = new System.Drawing.Point(283, 98);
            this.vLabel15.Name = "vLabel15";
            this.vLabel15.Size = new System.Drawing.Size(46, 17);
            this.vLabel15.TabIndex = 35;
            this.vLabel15.Text = "20";
            this.vLabel15.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPC20
            // 
            this.vPC20.BackColor = System.Drawing.SystemColors.Window;
            this.vPC20.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPC20.Location = new System.Drawing.Point(346, 95);
            this.vPC20.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vPC20.Name = "vPC20";
            this.vPC20.Size = new System.Drawing.Size(58, 20);
            this.vPC20.TabIndex = 36;
            this.vPC20.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel14
            // 
            this.vLabel14.Location = new System.Drawing.Point(283, 70);
            this.vLabel14.Name = "vLabel14";
            this.vLabel14.Size = new System.Drawing.Size(46, 17);
            this.vLabel14.TabIndex = 33;
            this.vLabel14.Text = "50";
            this.vLabel14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPC50
            // 
            this.vPC50.BackColor = System.Drawing.SystemColors.Window;
            this.vPC50.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPC50.Location = new System.Drawing.Point(346, 68);
            this.vPC50.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vPC50.Name = "vPC50";
            this.vPC50.Size = new System.Drawing.Size(58, 20);
            this.vPC50.TabIndex = 34;
            this.vPC50.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vSeparator5
            // 
            this.vSeparator5.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator5.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator5.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator5.InverseColor = true;
            this.vSeparator5.Location = new System.Drawing.Point(284, 53);
            this.vSeparator5.Name = "vSeparator5";
            this.vSeparator5.Size = new System.Drawing.Size(119, 10);
            this.vSeparator5.TabIndex = 32;
            this.vSeparator5.TabStop = false;
            // 
            // vLabel17
            // 
            this.vLabel17.Location = new System.Drawing.Point(282, 33);
            this.vLabel17.Name = "vLabel17";
            this.vLabel17.Size = new System.Drawing.Size(123, 16);
            this.vLabel17.TabIndex = 31;
            this.vLabel17.Text = "Pièces (en centimes)";
            // 
            // vLabel18
            // 
            this.vLabel18.Location = new System.Drawing.Point(283, 206);
            this.vLabel18.Name = "vLabel18";
            this.vLabel18.Size = new System.Drawing.Size(46, 17);
            this.vLabel18.TabIndex = 43;
            this.vLabel18.Text = "1";
            this.vLabel18.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPC1
            // 
            this.vPC1.BackColor = System.Drawing.SystemColors.Window;
            this.vPC1.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPC1.Location = new System.Drawing.Point(346, 203);
            this.vPC1.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vPC1.Name = "vPC1";
            this.vPC1.Size = new System.Drawing.Size(58, 20);
            this.vPC1.TabIndex = 44;
            this.vPC1.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel19
            // 
            this.vLabel19.Location = new System.Drawing.Point(283, 178);
            this.vLabel19.Name = "vLabel19";
            this.vLabel19.Size = new System.Drawing.Size(46, 17);
            this.vLabel19.TabIndex = 41;
            this.vLabel19.Text = "2";
            this.vLabel19.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPC2
            // 
            this.vPC2.BackColor = System.Drawing.SystemColors.Window;
            this.vPC2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPC2.Location = new System.Drawing.Point(346, 176);
            this.vPC2.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vPC2.Name = "vPC2";
            this.vPC2.Size = new System.Drawing.Size(58, 20);
            this.vPC2.TabIndex = 42;
            this.vPC2.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vLabel20
            // 
            this.vLabel20.Location = new System.Drawing.Point(283, 151);
            this.vLabel20.Name = "vLabel20";
            this.vLabel20.Size = new System.Drawing.Size(46, 17);
            this.vLabel20.TabIndex = 39;
            this.vLabel20.Text = "5";
            this.vLabel20.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vPC5
            // 
            this.vPC5.BackColor = System.Drawing.SystemColors.Window;
            this.vPC5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vPC5.Location = new System.Drawing.Point(346, 150);
            this.vPC5.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vPC5.Name = "vPC5";
            this.vPC5.Size = new System.Drawing.Size(58, 20);
            this.vPC5.TabIndex = 40;
            this.vPC5.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // vTotal
            // 
            this.vTotal.BackColor = System.Drawing.SystemColors.Window;
            this.vTotal.Champs = "fondcaisse";
            this.vTotal.DecimalPlaces = 2;
            this.vTotal.Enabled = false;
            this.vTotal.FileSchema = this.fileGestionCaisse;
            this.vTotal.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vTotal.Location = new System.Drawing.Point(284, 300);
            this.vTotal.Name = "vTotal";
            this.vTotal.Size = new System.Drawing.Size(120, 22);
            this.vTotal.TabIndex = 46;
            this.vTotal.DataChanged += new System.EventHandler(this.vTotal_DataChanged);
            // 
            // fileGestionCaisse
            // 
            this.fileGestionCaisse.Table = "gestioncaisse";
            // 
            // vSeparator6
            // 
            this.vSeparator6.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator6.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator6.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator6.InverseColor = true;
            this.vSeparator6.Location = new System.Drawing.Point(8, 280);
            this.vSeparator6.Name = "vSeparator6";
            this.vSeparator6.Size = new System.Drawing.Size(396, 13);
            this.vSeparator6.TabIndex = 19;
            this.vSeparator6.TabStop = false;
            // 
            // vLabel28
            // 
            this.vLabel28.Location = new System.Drawing.Point(3, 3);
            this.vLabel28.Name = "vLabel28";
            this.vLabel28.Size = new System.Drawing.Size(86, 21);
            this.vLabel28.TabIndex = 0;
            this.vLabel28.Text = "Monnaie";
            this.vLabel28.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // avMonnaies
            // 
            this.avMonnaies.BackColor = System.Drawing.SystemColors.Control;
            this.avMonnaies.FormSize = new System.Drawing.Size(0, 0);
            this.avMonnaies.IgnoreRef = "";
            this.avMonnaies.Location = new System.Drawing.Point(126, 3);
            this.avMonnaies.MaxLength = 32767;
            this.avMonnaies.Name = "avMonnaies";
            this.avMonnaies.Size = new System.Drawing.Size(277, 23);
            this.avMonnaies.TabIndex = 1;
            this.avMonnaies.TableToUse = AvTextBox.AvRechFile.table.SaisieMonnaies;
            this.avMonnaies.DataValidated += new System.EventHandler(this.avMonnaies_DataValidated);
            // 
            // vCheckTotal
            // 
            this.vCheckTotal.ImageFromIconPack = null;
            this.vCheckTotal.Location = new System.Drawing.Point(164, 300);
            this.vCheckTotal.Name = "vCheckTotal";
            this.vCheckTotal.Size = new System.Drawing.Size(115, 22);
            this.vCheckTotal.TabIndex = 45;
            this.vCheckTotal.Text = "Montant total";
            this.vCheckTotal.UseVisualStyleBackColor = false;
            this.vCheckTotal.CheckedChanged += new System.EventHandler(this.vCheckTotal_CheckedChanged);
            // 
            // vLabel21
            // 
            this.vLabel21.Location = new System.Drawing.Point(5, 67);
            this.vLabel21.Name = "vLabel21";
            this.vLabel21.Size = new System.Drawing.Size(46, 20);
            this.vLabel21.TabIndex = 47;
            this.vLabel21.Text = "1000";
            this.vLabel21.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vB1000
            // 
            this.vB1000.BackColor = System.Drawing.SystemColors.Window;
            this.vB1000.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vB1000.Location = new System.Drawing.Point(64, 67);
            this.vB1000.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.vB1000.Name = "vB1000";
            this.vB1000.Size = new System.Drawing.Size(58, 20);
            this.vB1000.TabIndex = 48;
            this.vB1000.DataChanged += new System.EventHandler(this.vB500_DataChanged);
            // 
            // SaisieMonnaies
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vLabel21);
            this.Controls.Add(this.vB1000);
            this.Controls.Add(this.vTotal);
            this.Controls.Add(this.vCheckTotal);
            this.Controls.Add(this.avMonnaies);
            this.Controls.Add(this.vLabel28);
            this.Controls.Add(this.vSeparator6);
            this.Controls.Add(this.vLabel18);
            this.Controls.Add(this.vPC1);
            this.Controls.Add(this.vLabel19);
            this.Controls.Add(this.vPC2);
            this.Controls.Add(this.vLabel20);
            this.Controls.Add(this.vPC5);
            this.Controls.Add(this.vSeparator5);
            this.Controls.Add(this.vLabel17);
            this.Controls.Add(this.vLabel16);
            this.Controls.Add(this.vPC10);
            this.Controls.Add(this.vLabel15);
            this.Controls.Add(this.vPC20);
            this.Controls.Add(this.vLabel14);
            this.Controls.Add(this.vPC50);
            this.Controls.Add(this.vSeparator4);
            this.Controls.Add(this.vLabel13);
            this.Controls.Add(this.vP1);
            this.Controls.Add(this.vLabel12);
            this.Controls.Add(this.vP2);
            this.Controls.Add(this.vLabel11);
            this.Controls.Add(this.vB5);
            this.Controls.Add(this.vLabel10);
            this.Controls.Add(this.vB10);
            this.Controls.Add(this.vLabel9);
            this.Controls.Add(this.vB20);
            this.Controls.Add(this.vLabel8);
            this.Controls.Add(this.vB50);
            this.Controls.Add(this.vLabel7);
            this.Controls.Add(this.vB100);
            this.Controls.Add(this.vLabel6);
            this.Controls.Add(this.vP5);
            this.Controls.Add(this.vLabel5);
            this.Controls.Add(this.vB200);
            this.Controls.Add(this.vLabel4);
            this.Controls.Add(this.vP10);
            this.Controls.Add(this.vSeparator3);
            this.Controls.Add(this.vLabel3);
            this.Controls.Add(this.vLabel2);
            this.Controls.Add(this.vSeparator2);
            this.Controls.Add(this.vB500);
            this.Controls.Add(this.vSeparator1);
            this.Controls.Add(this.vLabel1);
            this.MaximumSize = new System.Drawing.Size(410, 325);
            this.MinimumSize = new System.Drawing.Size(410, 325);
            this.Name = "SaisieMonnaies";
            this.Size = new System.Drawing.Size(410, 325);
            this.ResumeLayout(false);
        }

        #endregion

        private ZalvarenControl.VLabel vLabel1;
        private ZalvarenControl.VSeparator vSeparator1;
        private ZalvarenControl.VNumericUpDown vB500;
        private ZalvarenControl.VSeparator vSeparator2;
        private ZalvarenControl.VLabel vLabel2;
        private ZalvarenControl.VSeparator vSeparator3;
        private ZalvarenControl.VLabel vLabel3;
        private ZalvarenControl.VLabel vLabel4;
        private ZalvarenControl.VNumericUpDown vP10;
        private ZalvarenControl.VLabel vLabel5;
        private ZalvarenControl.VNumericUpDown vB200;
        private ZalvarenControl.VLabel vLabel6;
        private ZalvarenControl.VNumericUpDown vP5;
        private ZalvarenControl.VLabel vLabel7;
        private ZalvarenControl.VNumericUpDown vB100;
        private ZalvarenControl.VLabel vLabel8;
        private ZalvarenControl.VNumericUpDown vB50;
        private ZalvarenControl.VLabel vLabel9;
        private ZalvarenControl.VNumericUpDown vB20;
        private ZalvarenControl.VLabel vLabel10;
        private ZalvarenControl.VNumericUpDown vB10;
        private ZalvarenControl.VLabel vLabel11;
        private ZalvarenControl.VNumericUpDown vB5;
        private ZalvarenControl.VLabel vLabel12;
        private ZalvarenControl.VNumericUpDown vP2;
        private ZalvarenControl.VLabel vLabel13;
        private ZalvarenControl.VNumericUpDown vP1;
        private ZalvarenControl.VSeparator vSeparator4;
        private ZalvarenControl.VLabel vLabel16;
        private ZalvarenControl.VNumericUpDown vPC10;
        private ZalvarenControl.VLabel vLabel15;
        private ZalvarenControl.VNumericUpDown vPC20;
        private ZalvarenControl.VLabel vLabel14;
        private ZalvarenControl.VNumericUpDown vPC50;
        private ZalvarenControl.VSeparator vSeparator5;
        private ZalvarenControl.VLabel vLabel17;
        private ZalvarenControl.VLabel vLabel18;
        private ZalvarenControl.VNumericUpDown vPC1;
        private ZalvarenControl.VLabel vLabel19;
        private ZalvarenControl.VNumericUpDown vPC2;
        private ZalvarenControl.VLabel vLabel20;
        private ZalvarenControl.VNumericUpDown vPC5;
        private LienSGBDM.UIs.SchemaNumericUpDown vTotal;
        private LienSGBDM.UIs.FileSchema fileGestionCaisse;
        private ZalvarenControl.VSeparator vSeparator6;
        private ZalvarenControl.VLabel vLabel28;
        private AvTextBox.AvRechFile avMonnaies;
        private ZalvarenControl.VCheckBox vCheckTotal;
        private ZalvarenControl.VLabel vLabel21;
        private ZalvarenControl.VNumericUpDown vB1000;
    }
}
