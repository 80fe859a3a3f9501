using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using VegaControl = ZalvarenControl;

namespace Ventes.GestionVente
{
    partial class RemiseBanqueNF525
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
            this.vPNormal = new VegaControl.VPanel();
            this.vLRemiseEnBanque = new VegaControl.VLabel();
            this.vSeparator3 = new VegaControl.VSeparator();
            this.vNewFc = new VegaControl.VLabel();
            this.vLTotal = new VegaControl.VLabel();
            this.vLEs = new VegaControl.VLabel();
            this.vLFC = new VegaControl.VLabel();
            this.vLFondCaisse = new VegaControl.VLabel();
            this.vSeparator2 = new VegaControl.VSeparator();
            this.vSeparator1 = new VegaControl.VSeparator();
            this.vLabel10 = new VegaControl.VLabel();
            this.vLabel9 = new VegaControl.VLabel();
            this.vLabel8 = new VegaControl.VLabel();
            this.vLabel7 = new VegaControl.VLabel();
            this.vLabel6 = new VegaControl.VLabel();
            this.vLabel5 = new VegaControl.VLabel();
            this.vLabel4 = new VegaControl.VLabel();
            this.vLabel3 = new VegaControl.VLabel();
            this.vLabel2 = new VegaControl.VLabel();
            this.saisieMonnaies1 = new global::Ventes.NF525.SaisieMonnaies();
            this.vSeparator4 = new VegaControl.VSeparator();
            this.vPNormal.SuspendLayout();
            this.SuspendLayout();
            // 
            // vPNormal
            // 
            this.vPNormal.BackColor = System.Drawing.SystemColors.Control;
            this.vPNormal.Controls.Add(this.vLRemiseEnBanque);
            this.vPNormal.Controls.Add(this.vSeparator3);
            this.vPNormal.Controls.Add(this.vNewFc);
            this.vPNormal.Controls.Add(this.vLTotal);
            this.vPNormal.Controls.Add(this.vLEs);
            this.vPNormal.Controls.Add(this.vLFC);
            this.vPNormal.Controls.Add(this.vLFondCaisse);
            this.vPNormal.Controls.Add(this.vSeparator2);
            this.vPNormal.Controls.Add(this.vSeparator1);
            this.vPNormal.Controls.Add(this.vLabel10);
            this.vPNormal.Controls.Add(this.vLabel9);
            this.vPNormal.Controls.Add(this.vLabel8);
            this.vPNormal.Controls.Add(this.vLabel7);
            this.vPNormal.Controls.Add(this.vLabel6);
            this.vPNormal.Controls.Add(this.vLabel5);
            this.vPNormal.Controls.Add(this.vLabel4);
            this.vPNormal.Controls.Add(this.vLabel3);
            this.vPNormal.Controls.Add(this.vLabel2);
            this.vPNormal.Dock = DockStyle.Fill;
            this.vPNormal.Location = new System.Drawing.Point(0, 412);
            this.vPNormal.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.vPNormal.Name = "vPNormal";
            this.vPNormal.Size = new System.Drawing.Size(547, 207);
            this.vPNormal.TabIndex = 0;
            // 
            // vLRemiseEnBanque
            // 
            this.vLRemiseEnBanque.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.vLRemiseEnBanque.BackColor = System.Drawing.SystemColors.Control;
            this.vLRemiseEnBanque.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLRemiseEnBanque.Location = new System.Drawing.Point(381, 122);
            this.vLRemiseEnBanque.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLRemiseEnBanque.Name = "vLRemiseEnBanque";
            this.vLRemiseEnBanque.Size = new System.Drawing.Size(165, 26);
            this.vLRemiseEnBanque.TabIndex = 18;
            this.vLRemiseEnBanque.Text = "##.##";
            this.vLRemiseEnBanque.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vSeparator3
            // 
            this.vSeparator3.Anchor = ((AnchorStyles.Top | AnchorStyles.Right)
                        | AnchorStyles.Left);
            this.vSeparator3.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator3.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator3.Location = new System.Drawing.Point(4, 194);
            this.vSeparator3.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.vSeparator3.Name = "vSeparator3";
            this.vSeparator3.Size = new System.Drawing.Size(543, 12);
            this.vSeparator3.TabIndex = 17;
            this.vSeparator3.TabStop = false;
            // 
            // vNewFc
            // 
            this.vNewFc.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.vNewFc.BackColor = System.Drawing.SystemColors.Control;
            this.vNewFc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vNewFc.Location = new System.Drawing.Point(379, 171);
            this.vNewFc.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vNewFc.Name = "vNewFc";
            this.vNewFc.Size = new System.Drawing.Size(168, 26);
            this.vNewFc.TabIndex = 16;
            this.vNewFc.Text = "##.##";
            this.vNewFc.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLTotal
            // 
            this.vLTotal.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.vLTotal.BackColor = System.Drawing.SystemColors.Control;
            this.vLTotal.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLTotal.Location = new System.Drawing.Point(381, 92);
            this.vLTotal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLTotal.Name = "vLTotal";
            this.vLTotal.Size = new System.Drawing.Size(165, 26);
            this.vLTotal.TabIndex = 10;
            this.vLTotal.Text = "##.##";
            this.vLTotal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLEs
            // 
            this.vLEs.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.vLEs.BackColor = System.Drawing.SystemColors.Control;
            this.vLEs.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLEs.Location = new System.Drawing.Point(381, 53);
            this.vLEs.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLEs.Name = "vLEs";
            this.vLEs.Size = new System.Drawing.Size(165, 26);
            this.vLEs.TabIndex = 7;
            this.vLEs.Text = "##.##";
            this.vLEs.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLFC
            // 
            this.vLFC.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.vLFC.BackColor = System.Drawing.SystemColors.Control;
            this.vLFC.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLFC.Location = new System.Drawing.Point(381, 27);
            this.vLFC.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLFC.Name = "vLFC";
            this.vLFC.Size = new System.Drawing.Size(165, 26);
            this.vLFC.TabIndex = 4;
            this.vLFC.Text = "##.##";
            this.vLFC.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vLFondCaisse
            // 
            this.vLFondCaisse.Anchor = ((AnchorStyles.Top | AnchorStyles.Right));
            this.vLFondCaisse.BackColor = System.Drawing.SystemColors.Control;
            this.vLFondCaisse.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLFondCaisse.Location = new System.Drawing.Point(381, 1);
            this.vLFondCaisse.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLFondCaisse.Name = "vLFondCaisse";
            this.vLFondCaisse.Size = new System.Drawing.Size(165, 26);
            this.vLFondCaisse.TabIndex = 1;
            this.vLFondCaisse.Text = "##.##";
            this.vLFondCaisse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // vSeparator2
            // 
            this.vSeparator2.Anchor = ((AnchorStyles.Top | AnchorStyles.Right)
                        | AnchorStyles.Left);
            this.vSeparator2.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator2.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator2.Location = new System.Drawing.Point(5, 155);
            this.vSeparator2.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.vSeparator2.Name = "vSeparator2";
            this.vSeparator2.Size = new System.Drawing.Size(541, 12);
            this.vSeparator2.TabIndex = 14;
            this.vSeparator2.TabStop = false;
            // 
            // vSeparator1
            // 
            this.vSeparator1.Anchor = ((AnchorStyles.Top | AnchorStyles.Right)
                        | AnchorStyles.Left);
            this.vSeparator1.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator1.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator1.Location = new System.Drawing.Point(9, 82);
            this.vSeparator1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.vSeparator1.Name = "vSeparator1";
            this.vSeparator1.Size = new System.Drawing.Size(537, 12);
            this.vSeparator1.TabIndex = 8;
            this.vSeparator1.TabStop = false;
            // 
            // vLabel10
            // 
            this.vLabel10.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel10.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel10.Location = new System.Drawing.Point(167, 122);
            this.vLabel10.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel10.Name = "vLabel10";
            this.vLabel10.Size = new System.Drawing.Size(25, 26);
            this.vLabel10.TabIndex = 12;
            this.vLabel10.Text = "-";
            this.vLabel10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vLabel9
            // 
            this.vLabel9.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel9.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel9.Location = new System.Drawing.Point(167, 53);
            this.vLabel9.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel9.Name = "vLabel9";
            this.vLabel9.Size = new System.Drawing.Size(25, 26);
            this.vLabel9.TabIndex = 6;
            this.vLabel9.Text = "+";
            this.vLabel9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vLabel8
            // 
            this.vLabel8.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel8.Location = new System.Drawing.Point(167, 27);
            this.vLabel8.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel8.Name = "vLabel8";
            this.vLabel8.Size = new System.Drawing.Size(25, 26);
            this.vLabel8.TabIndex = 3;
            this.vLabel8.Text = "-";
            this.vLabel8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // vLabel7
            // 
            this.vLabel7.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel7.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel7.Location = new System.Drawing.Point(5, 171);
            this.vLabel7.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel7.Name = "vLabel7";
            this.vLabel7.Size = new System.Drawing.Size(225, 26);
            this.vLabel7.TabIndex = 15;
            this.vLabel7.Text = "Nouveau fonds de caisse";
            this.vLabel7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel6
            // 
            this.vLabel6.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel6.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel6.Location = new System.Drawing.Point(4, 124);
            this.vLabel6.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel6.Name = "vLabel6";
            this.vLabel6.Size = new System.Drawing.Size(209, 26);
            this.vLabel6.TabIndex = 11;
            this.vLabel6.Text = "&Remise en banque";
            this.vLabel6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel5
            // 
            this.vLabel5.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel5.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel5.Location = new System.Drawing.Point(4, 98);
            this.vLabel5.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel5.Name = "vLabel5";
            this.vLabel5.Size = new System.Drawing.Size(209, 26);
            this.vLabel5.TabIndex = 9;
            this.vLabel5.Text = "Total espèces";
            this.vLabel5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel4
            // 
            this.vLabel4.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel4.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel4.Location = new System.Drawing.Point(4, 50);
            this.vLabel4.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel4.Name = "vLabel4";
            this.vLabel4.Size = new System.Drawing.Size(209, 26);
            this.vLabel4.TabIndex = 5;
            this.vLabel4.Text = "Solde espèces";
            this.vLabel4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel3
            // 
            this.vLabel3.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel3.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel3.Location = new System.Drawing.Point(4, 27);
            this.vLabel3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel3.Name = "vLabel3";
            this.vLabel3.Size = new System.Drawing.Size(209, 26);
            this.vLabel3.TabIndex = 2;
            this.vLabel3.Text = "Frais de caisse";
            this.vLabel3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // vLabel2
            // 
            this.vLabel2.BackColor = System.Drawing.SystemColors.Control;
            this.vLabel2.ForeColor = System.Drawing.SystemColors.WindowText;
            this.vLabel2.Location = new System.Drawing.Point(4, 1);
            this.vLabel2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.vLabel2.Name = "vLabel2";
            this.vLabel2.Size = new System.Drawing.Size(225, 26);
            this.vLabel2.TabIndex = 0;
            this.vLabel2.Text = "Fonds de caisse";
            this.vLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // saisieMonnaies1
            // 
            this.saisieMonnaies1.Aveugle = false;
            this.saisieMonnaies1.BackColor = System.Drawing.SystemColors.Control;
            this.saisieMonnaies1.Dock = DockStyle.Top;
            this.saisieMonnaies1.Location = new System.Drawing.Point(0, 0);
            this.saisieMonnaies1.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.saisieMonnaies1.MaximumSize = new System.Drawing.Size(547, 400);
            this.saisieMonnaies1.MinimumSize = new System.Drawing.Size(547, 400);
            this.saisieMonnaies1.Name = "saisieMonnaies1";
            this.saisieMonnaies1.Size = new System.Drawing.Size(547, 400);
            this.saisieMonnaies1.TabIndex = 1;
            this.saisieMonnaies1.Total = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.saisieMonnaies1.DataValidated += new System.EventHandler(this.saisieMonnaies1_DataValidated);
            this.saisieMonnaies1.EvValeurs += new System.EventHandler(this.saisieMonnaies1_EvValeurs);
            // 
            // vSeparator4
            // 
            this.vSeparator4.BackColor = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorEnd = System.Drawing.SystemColors.Control;
            this.vSeparator4.ColorStart = System.Drawing.SystemColors.Control;
            this.vSeparator4.Dock = DockStyle.Top;
            this.vSeparator4.Location = new System.Drawing.Point(0, 400);
            this.vSeparator4.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.vSeparator4.Name = "vSeparator4";
            this.vSeparator4.Size = new System.Drawing.Size(547, 12);
            this.vSeparator4.TabIndex = 9;
            this.vSeparator4.TabStop = false;
            // 
            // RemiseBanqueNF525
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.vPNormal);
            this.Controls.Add(this.vSeparator4);
            this.Controls.Add(this.saisieMonnaies1);
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "RemiseBanqueNF525";
            this.Size = new System.Drawing.Size(547, 619);
            this.Load += new System.EventHandler(this.RemiseBanqueNF525_Load);
            this.vPNormal.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private VegaControl.VPanel vPNormal;
        private VegaControl.VLabel vLabel2;
        private VegaControl.VLabel vLabel7;
        private VegaControl.VLabel vLabel6;
        private VegaControl.VLabel vLabel5;
        private VegaControl.VLabel vLabel4;
        private VegaControl.VLabel vLabel3;
        private VegaControl.VLabel vLabel10;
        private VegaControl.VLabel vLabel9;
        private VegaControl.VLabel vLabel8;
        private VegaControl.VLabel vLFondCaisse;
        private VegaControl.VSeparator vSeparator2;
        private VegaControl.VSeparator vSeparator1;
        private VegaControl.VLabel vNewFc;
        private VegaControl.VLabel vLTotal;
        private VegaControl.VLabel vLEs;
        private VegaControl.VLabel vLFC;
        private VegaControl.VSeparator vSeparator3;
        private global::Ventes.NF525.SaisieMonnaies saisieMonnaies1;
        private VegaControl.VSeparator vSeparator4;
        private VegaControl.VLabel vLRemiseEnBanque;
    }
}
