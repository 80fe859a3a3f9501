using System;
using System.Windows.Forms;
using Serveur.Consts;
using LienSGBDM;
using LienSGBDM.UIs;
using System.Data.Common;
using System.Runtime.CompilerServices;
using piu_Ventes;

namespace Ventes.NF525
{
    /// <summary>
    /// Cette Classe permet de saisie les monnaies dans la caisse.
    /// </summary>
    public partial class SaisieMonnaies : ZalvarenControl.VUserControl
    {
        private MetierJourneeVente.GestionCaisse _GestionCaisse;
        private MetierJourneeVente.DetailMonnaies _DetailMonnaies;
        private bool _Init = false;
        private MetierJourneeVente _MetierJourneeVente;
        private bool _Aveugle = false;

        /// <summary>
        /// Evenement qui est appeler lorsque les valeurs sont validé.
        /// </summary>
        public event EventHandler DataValidated;

        /// <summary>
        /// Evenement qui est appeler lorsque les valeurs du contrôle change.
        /// </summary>
        public event EventHandler EvValeurs;

        /// <summary>
        /// Permet de saisir en aveugle les billets.
        /// </summary>
        public bool Aveugle { get => _Aveugle; set => _Aveugle = value; }

        /// <summary>
        /// Montant total des monnaies.
        /// </summary>
        public decimal Total
        {
            get
            {
                return vTotal.Value;
            }
            set
            {
                vTotal.Value = value;
            }
        }

        /// <summary>
        /// Renvoie l'enregistrement actif de la gestion des monnaies.
        /// </summary>
        /// <returns>Renvoie Nullable. Si pas de monnaie -> null sinon le No de l'enregistrement</returns>
        public long? GetMonnaies()
        {
            return avMonnaies.NextGenChoix;
        }

        /// <summary>
        /// Renvoie la gestion de caisse en cours.
        /// si aucune gestion de caisse n'est chargée renvoie null.
        /// </summary>
        /// <returns></returns>
        public MetierJourneeVente.GestionCaisse GetGestionCaisse()
        {
            return _GestionCaisse;
        }

        /// <summary>
        /// Permet d'affecter les montant sur la gestion de caisse en cours ou nouvelle.
        /// </summary>
        /// <param name="MetierJourneeVente">La journée de vente en cours</param>
        /// <param name="FondCaisse">true si on utilise les montant du fond de caisse.
        /// false si les montant du remise en banque</param>
        public void SetGestionCaisse(MetierJourneeVente MetierJourneeVente, bool FondCaisse)
        {
            // _Init stays true while the controls are filled, so every DataChanged and
            // CheckedChanged handler returns early. Without it, loading values would write partial
            // counts back into the record and recompute the total.
            _Init = true;
            _MetierJourneeVente = MetierJourneeVente;
            if (Aveugle)
            {
                // In blind mode a new, unsaved GestionCaisse is built instead of loading the
                // current one. The cashier then does not see the existing counts.
                _GestionCaisse = new MetierJourneeVente.GestionCaisse(new RepMetier.TClassTables(null, new MetierJourneeVente.Ref_GestionCaisse(), new RepMetier.CMetier.ContexteCMetier()), MetierJourneeVente);
            }
            else
            {
                _GestionCaisse = MetierJourneeVente.GetGestionCaisse(null);
            }
            _FondCaisse = FondCaisse;
            AFFMonnaie();
            _Init = false;
            // This runs after _Init is cleared because AFFMonnaie may tick vCheckTotal while
            // handlers are muted. The enabled state of the boxes must then be applied here.
            EtatDesCase();
        }

        /// <summary>
        /// This loads the counts for the current mode into the boxes and chooses between the stored
        /// and the calculated total. Callers must set _Init beforehand so the handlers stay quiet.
        /// </summary>
        private void AFFMonnaie()
        {
            if (_FondCaisse)
            {
                _DetailMonnaies = _GestionCaisse.MonnaiesFondCaisse;
            }
            else
            {
                _DetailMonnaies = _GestionCaisse.MonnaiesRemiseBanque;
            }
            vB1000.ValueInt = _DetailMonnaies.B1000;
            vB500.ValueInt = _DetailMonnaies.B500;
            vB200.ValueInt = _DetailMonnaies.B200;
            vB100.ValueInt = _DetailMonnaies.B100;
            vB50.ValueInt = _DetailMonnaies.B050;
            vB20.ValueInt = _DetailMonnaies.B020;
            vB10.ValueInt = _DetailMonnaies.B010;
            vB5.ValueInt = _DetailMonnaies.B005;
            vP10.ValueInt = _DetailMonnaies.P010;
            vP5.ValueInt = _DetailMonnaies.P005;
            vP2.ValueInt = _DetailMonnaies.P002;
            vP1.ValueInt = _DetailMonnaies.P001;
            vPC50.ValueInt = _DetailMonnaies.PC50;
            vPC20.ValueInt = _DetailMonnaies.PC20;
            vPC10.ValueInt = _DetailMonnaies.PC10;
            vPC5.ValueInt = _DetailMonnaies.PC05;
            vPC2.ValueInt = _DetailMonnaies.PC02;
            vPC1.ValueInt = _DetailMonnaies.PC01;
            if (_FondCaisse)
            {
                vTotal.Value = _GestionCaisse.FondCaisse;
            }
            else
            {
                vTotal.Value = _GestionCaisse.RemiseBanque;
            }

            //si on a pas le droit on calcul le montant
            if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.GESCOM_NF525_MODIFONDREMISE))
            {
                vTotal.Value = _DetailMonnaies.Total();
            }
            else if (vTotal.Value != _DetailMonnaies.Total() || Aveugle)
            {
                vCheckTotal.Checked = true;
            }
            // This is set while _Init is still true, so a DataValidated raised by the search box
            // is ignored.
            avMonnaies.NextGenChoix = _GestionCaisse.No_Monnaies;
        }

        private bool _FondCaisse = true;

        /// <summary>
        /// constructeur
        /// </summary>
        public SaisieMonnaies()
        {
            InitializeComponent();
            if (!Parametre.Params.DesignMode)
            {
                // Rights are read once here, so a change of rights needs a new control. Without
                // the right, direct entry of the total stays disabled.
                if (!SGBDM.Replicateur.CurrentRights.ContainsAll(CSTRights.GESCOM_NF525_MODIFONDREMISE))
                {
                    vCheckTotal.Checked = false;
                    vCheckTotal.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Valeur saisie sur 1 des billets / pièces a été changé.
        /// </summary>
        /// <param name="sender">sender</param> 
        /// <param name="e">e</param>
        private void vB500_DataChanged(object sender, EventArgs e)
        {
            if (_Init)
                return;
            // All the count boxes share this handler, so every count is copied each time, not just
            // the one that changed.
            _DetailMonnaies.B1000 = vB1000.ValueInt;
            _DetailMonnaies.B500 = vB500.ValueInt;
            _DetailMonnaies.B200 = vB200.ValueInt;
            _DetailMonnaies.B100 = vB100.ValueInt;
            _DetailMonnaies.B050 = vB50.ValueInt;
            _DetailMonnaies.B020 = vB20.ValueInt;
            _DetailMonnaies.B010 = vB10.ValueInt;
            _DetailMonnaies.B005 = vB5.ValueInt;
            _DetailMonnaies.P010 = vP10.ValueInt;
            _DetailMonnaies.P005 = vP5.ValueInt;
            _DetailMonnaies.P002 = vP2.ValueInt;
            _DetailMonnaies.P001 = vP1.ValueInt;
            _DetailMonnaies.PC50 = vPC50.ValueInt;
            _DetailMonnaies.PC20 = vPC20.ValueInt;
            _DetailMonnaies.PC10 = vPC10.ValueInt;
            _DetailMonnaies.PC05 = vPC5.ValueInt;
            _DetailMonnaies.PC02 = vPC2.ValueInt;
            _DetailMonnaies.PC01 = vPC1.ValueInt;
            vTotal.Value = _DetailMonnaies.Total();
            // Parent listeners are notified only after the counts and the total are both up to
            // date.
            EvValeurs?.Invoke(this,EventArgs.Empty);
        }

        /// <summary>
        /// validation de la gestion de monnaies (en mode recherche)
        /// raffiche les valeurs avec le nouvel enregistrement choisi
        /// </summary>
        /// <param name="sender">sender</param> 
        /// <param name="e">e</param>
        private void avMonnaies_DataValidated(object sender, EventArgs e)
        {
            if (_Init)
                return;
            // The record is swapped before _Init is raised. AFFMonnaie then reads its counts from
            // the newly chosen record.
            _GestionCaisse = _MetierJourneeVente.GetGestionCaisse(avMonnaies.NextGenChoix);
            _Init = true;
            AFFMonnaie();
            _Init = false;
            EtatDesCase();
            if (DataValidated != null)
            {
                DataValidated(sender, e);
            }
        }

        /// <summary>
        /// Si le flag montant total unique est coché
        /// met le contrôle montant actif
        /// sinon recalcul du montant à partir des contrôles des valeurs des billets ou pièces
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void vCheckTotal_CheckedChanged(object sender, EventArgs e)
        {
            if (_Init)
                return;
            EtatDesCase();
            // Unticking drops any typed amount and goes back to the total worked out from the
            // counts.
            if (!vCheckTotal.Checked)
            {
                vTotal.Value = _DetailMonnaies.Total();
            }
            else if (_GestionCaisse.TotalCalCulFondCaisse != null && _FondCaisse && !Aveugle)
            {
                vTotal.Value = _GestionCaisse.TotalCalCulFondCaisse.Value;
            }
            else if (_GestionCaisse.TotalCalCulRemiseBanque != null && !_FondCaisse && !Aveugle)
            {
                vTotal.Value = _GestionCaisse.TotalCalCulRemiseBanque.Value;
            }
        }

        private void EtatDesCase()
        {
            // Exactly one input path is active: the total box when ticked, the count boxes
            // otherwise.
            vTotal.Enabled = vCheckTotal.Checked;

            bool state = !vCheckTotal.Checked;
            vB10.Enabled = vB100.Enabled = vB20.Enabled = vB200.Enabled = vB5.Enabled = vB50.Enabled = vB500.Enabled = vB1000.Enabled = vP1.Enabled =
                vP10.Enabled = vP2.Enabled = vP5.Enabled = vPC1.Enabled =vPC10.Enabled=vPC2.Enabled=vPC20.Enabled=vPC5.Enabled=
                vPC50.Enabled = state;
        }

        /// <summary>
        /// Evenement changed du montant total.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void vTotal_DataChanged(object sender, EventArgs e)
        {
            if (_Init)
                return;
            // The total is written to the field for the current mode. Opening float and bank
            // deposit are kept apart on the same record.
            if (_FondCaisse)
            {
                _GestionCaisse.FondCaisse = vTotal.Value;
            }
            else
            {
                _GestionCaisse.RemiseBanque = vTotal.Value;
            }
            EvValeurs?.Invoke(this, EventArgs.Empty);
        }
    }
}
