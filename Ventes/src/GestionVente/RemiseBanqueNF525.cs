/*
 * Shows a sales day's cash count as either a float check or a bank deposit, chosen by
 * FondDeCaisse. The sales-day object arrives through the constructor or SetBrowseContext, or is
 * loaded in ModificationMetier, and DataLoaded hands it with the mode to the coin-entry control.
 * When that control validates, the deposit figures are computed inside an SGBDM action, cached in
 * _DonneesRemiseBanque and written to the amount labels. Later value changes only refresh the
 * deposit and new-float labels from that cache. CheckData first asks for confirmation of a deposit
 * larger than the cash in the till, then defers to the sales-day object's own validation.
 */
using System;
using System.Windows.Forms;
using System.Globalization;
using AvForm;
using LienSGBDM;
using TemplateRecord;
using RepGestionSQL;
using System.Diagnostics;
using logger;
using System.Data.SqlClient;
using RepMetier;
using ImpressionDirect;
using LoadResources;
using System.Dynamic;

namespace Ventes.GestionVente
{
    public partial class RemiseBanqueNF525 : TemplateRecord.RecordMetier
    {
        #region Metadata
        public string Titre = "";
        /// <summary>
        /// Stays null in creation unless the caller supplied it, since CreationMetier returns it
        /// unchanged.
        /// </summary>
        private piu_Ventes.MetierJourneeVente _MetierJourneeVente = null;
        /// <summary>
        /// Null until the first DataValidated calculation completes, so the over-amount warning and
        /// EvValeurs refreshes are skipped before then.
        /// </summary>
        private piu_Ventes.MetierJourneeVente.DonneesRemiseBanque _DonneesRemiseBanque;
        #endregion

        public RemiseBanqueNF525()
        {
            InitializeComponent();
        }

        public RemiseBanqueNF525(piu_Ventes.MetierJourneeVente MetierJourneeVente)
            : this()
        {
            _MetierJourneeVente = MetierJourneeVente;
        }

        #region Process code
        /// <summary>
        /// Loads by _Reference only when no sales-day object was supplied, so a constructor or
        /// browse value takes precedence.
        /// </summary>
        protected override RepMetier.CMetier ModificationMetier(RepGestionSQL.SQLDirectReader LoadingTraitment)
        {
            if (_MetierJourneeVente == null)
            {
                _MetierJourneeVente = piu_Ventes.MetierJourneeVente.LoadEntVte(
                    new LienSGBDM.ContexteFrontEnd(LoadingTraitment),
                    Convert.ToString(_Reference),
                    false,
                    false,
                    false);
            }
            return _MetierJourneeVente;
        }

        protected override RepMetier.CMetier CreationMetier()
        {
            return _MetierJourneeVente;
        }

        protected override string GetSQLTableName()
        {
            return "gestioncaisse";
        }

        /// <summary>
        /// True selects float mode and false bank-deposit mode; it feeds the title, the entry
        /// control and the deposit warning, so it must be set before the form loads data.
        /// </summary>
        public bool FondDeCaisse;

        void SetTitre()
        {
            if (FondDeCaisse) Titre = LoadPack.Translate("Fonds de caisse");
            else Titre = LoadPack.Translate("Remise en banque");
        }

        protected override string GetTitleOnCreate()
        {
            SetTitre();
            if (_MetierJourneeVente != null)
            {
                // The modulo keeps the last two digits of the register number, e.g. 1203 shows as
                // 3; the Load handler compares the same value.
                return Titre + String.Format(" : {0:d} magasin {1} caisse {2}", _MetierJourneeVente.GetEntVteDateVte(), _MetierJourneeVente.GetCodeMagasin(), _MetierJourneeVente.GetEntVteCaisse() % 100);
            }

            else return Titre;
        }

        protected override string GetTitleOnUpdate()
        {
            SetTitre();
            if (_MetierJourneeVente != null)
            {
                return Titre + String.Format(" : {0:d} magasin {1} caisse {2}", _MetierJourneeVente.GetEntVteDateVte(), _MetierJourneeVente.GetCodeMagasin(), _MetierJourneeVente.GetEntVteCaisse() % 100);
            }

            else return Titre;
        }

        protected override void DataLoaded(object LoadedData)
        {
            saisieMonnaies1.SetGestionCaisse(_MetierJourneeVente, FondDeCaisse);
        }

        protected override bool CheckData()
        {
            if (_DonneesRemiseBanque != null)
            {
                // The prompt appears only in deposit mode for a nonzero deposit above the cash in
                // the till, e.g. 150.00 in the till and 200.00 to deposit. Cancel, the default
                // button, returns false before the business check runs.
                if (_DonneesRemiseBanque.EspeseEnCaisse < saisieMonnaies1.GetGestionCaisse().RemiseBanque && saisieMonnaies1.GetGestionCaisse().RemiseBanque != 0.0m && !FondDeCaisse)
                {
                    if (MessageBox.Show(FindForm(), LoadPack.Translate("Le montant de la remise en banque semble trop élevé.\nVoulez-vous continuer?"),
                                LoadPack.Translate("Attention"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2)
                                == DialogResult.Cancel)

                        return false;
                }
            }

            // Each recognised error code attaches a VCtrlHotSpot with its own number to the entry
            // control; other codes attach nothing, and the business result is returned either way.
            return _MetierJourneeVente.CheckData(new ContexteFrontEnd(new ProgressTraitment()), (o, e) =>
                       {
                           switch (e.Erreur)
                           {
                               case piu_Ventes.MetierJourneeVente.ErrorMessage.ErrorClosCaisse: new VCtrlHotSpot(saisieMonnaies1, 150995081); break;
                               case piu_Ventes.MetierJourneeVente.ErrorMessage.ErrorNotAvenue: new VCtrlHotSpot(saisieMonnaies1, 150995061); break;
                               case piu_Ventes.MetierJourneeVente.ErrorMessage.ErrorNotFermeture: new VCtrlHotSpot(saisieMonnaies1, 150995062); break;
                               case piu_Ventes.MetierJourneeVente.ErrorMessage.ErrorNotOvertureCellule: new VCtrlHotSpot(saisieMonnaies1, 150995082); break;
                           }
                       });
        }

        public override void SetBrowseContext(object Data)
        {
            // Replaces any sales-day object already held; the window title is refreshed only when
            // the control is hosted in a form.
            _MetierJourneeVente = (piu_Ventes.MetierJourneeVente)Data;

            if (FindForm() != null)
                FindForm().Text = GetTitleOnUpdate();
        }

        #endregion

        #region Events

        private void saisieMonnaies1_DataValidated(object sender, EventArgs e)
        {
            long lMonnaie = saisieMonnaies1.GetGestionCaisse().No_Monnaies;
            NumberFormatInfo nfi = _MetierJourneeVente.GetNumberFormatInfo(lMonnaie);
            piu_Ventes.MetierJourneeVente.DonneesRemiseBanque rb = null;
            // The first delegate computes with the action's context, and the second reads rb, so
            // it relies on running after the first.
            SGBDM.Action(FindForm(), c =>
                                         {
                                             rb = _MetierJourneeVente.CalCulRemiseEnBanque(c, saisieMonnaies1.GetGestionCaisse(), lMonnaie, false);
                                         },
            t =>
                                         {
                                             _DonneesRemiseBanque = rb;

                                             vLFondCaisse.Text = String.Format(nfi, "{0:c}", rb.FondDeCaisse);
                                             vLFC.Text = String.Format(nfi, "{0:c}", rb.TotalFraisDeCaisse);
                                             vLEs.Text = String.Format(nfi, "{0:c}", rb.TotalEspece);
                                             vLTotal.Text = String.Format(nfi, "{0:c}", rb.EspeseEnCaisse);
                                             // The deposit comes from the entry control rather
                                             // than rb, and the new float is derived from that
                                             // amount by rb.GetNewFond.
                                             vLRemiseEnBanque.Text = String.Format(nfi, "{0:c}", saisieMonnaies1.GetGestionCaisse().RemiseBanque);
                                             vNewFc.Text = String.Format(nfi, "{0:c}", rb.GetNewFond(saisieMonnaies1.GetGestionCaisse().RemiseBanque));
                                         });
        }

        private void saisieMonnaies1_EvValeurs(object sender, EventArgs e)
        {
            // Nothing to show until a validation has produced the cached figures.
            if (_DonneesRemiseBanque == null)
                return;

            long lMonnaie = saisieMonnaies1.GetGestionCaisse().No_Monnaies;
            // Unlike DataValidated, starts from the default format and only swaps in the currency
            // symbol of the selected currency.
            NumberFormatInfo nfi = _MetierJourneeVente.GetNumberFormatInfo(null);
            nfi.CurrencySymbol = _MetierJourneeVente.GetSymboleMonnaire(lMonnaie);

            vLRemiseEnBanque.Text = String.Format(nfi, "{0:c}", saisieMonnaies1.GetGestionCaisse().RemiseBanque);
            vNewFc.Text = String.Format(nfi, "{0:c}", _DonneesRemiseBanque.GetNewFond(saisieMonnaies1.GetGestionCaisse().RemiseBanque));
        }

        #endregion

        private void RemiseBanqueNF525_Load(object sender, EventArgs e)
        {
            // The drawer opens only for an existing sales day on this register, with the option
            // enabled and the store number matching the token's, compared as text.
            if (!_MetierJourneeVente.IsCreation() && SGBDM.Replicateur.CurrentToken.CodeCaisse == _MetierJourneeVente.GetEntVteCaisse() % 100)
            {
                if (Parametre.CurrentUser.Params.LocalComportement.OptionVente.OpenTiroirFC)
                {
                    if (SGBDM.Replicateur.CurrentToken.NoMagasin == _MetierJourneeVente.GetEntVteNoMagasin().ToString())
                    {
                        SGBDM.Action(FindForm(), c => ParamIDirect.OptionIDirect.PortTiroir.OpenTiroir(c));
                    }
                }
            }
        }
    }
}
