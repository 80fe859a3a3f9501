using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LienSGBDM;
using logger;
using RepMetier;

namespace piu_Ventes
{
    /// <summary>
    /// Journée de vente d'une caisse : ses monnaies, ses gestions de caisse (fonds de caisse et
    /// remise en banque par monnaie), le calcul de la remise en banque et les contrôles avant
    /// enregistrement.
    /// </summary>
    public class MetierJourneeVente : CMetier
    {
        /// <summary>
        /// Erreurs métier qui empêchent d'enregistrer la gestion de caisse.
        /// </summary>
        public enum ErrorMessage
        {
            /// <summary>La journée est clôturée.</summary>
            ErrorClosCaisse,
            /// <summary>La journée n'est pas encore advenue.</summary>
            ErrorNotAvenue,
            /// <summary>La caisse n'a pas été fermée.</summary>
            ErrorNotFermeture,
            /// <summary>La caisse n'a pas été ouverte.</summary>
            ErrorNotOvertureCellule,
        }

        public class ErreurEventArgs : EventArgs
        {
            public ErrorMessage Erreur { get; set; }
        }

        /// <summary>
        /// Référence de la table gestioncaisse.
        /// </summary>
        public class Ref_GestionCaisse
        {
            public string Table { get { return "gestioncaisse"; } }
        }

        private class Monnaie
        {
            public long No;
            public string Symbole;
            public int Decimales;
            public string Culture;
            public bool Principale;
        }

        private long _NoEntVte;
        private DateTime _DateVte;
        private long _NoMagasin;
        private string _CodeMagasin;
        private long _Caisse;
        private bool _Creation;
        private readonly Dictionary<long, Monnaie> _Monnaies = new Dictionary<long, Monnaie>();
        private readonly Dictionary<long, GestionCaisse> _GestionsCaisse = new Dictionary<long, GestionCaisse>();

        private MetierJourneeVente()
        {
        }

        /// <summary>
        /// Charge la journée de vente de cette référence et les monnaies. Les lignes, règlements et
        /// éditions de la journée ne sont pas utilisés par la gestion de caisse : les trois options
        /// qui les demandent sont sans effet ici.
        /// </summary>
        public static MetierJourneeVente LoadEntVte(ContexteFrontEnd ctx, string reference, bool ChargerLignes, bool ChargerReglements, bool ChargerEditions)
        {
            var journee = new MetierJourneeVente();
            using (var commande = ctx.Commande("select e.no_entvte, e.date_vte, e.no_magasin, m.code_magasin, e.caisse, not exists (select 1 from gestioncaisse g where g.no_entvte = e.no_entvte) from entvte e join magasin m on m.no_magasin = e.no_magasin where e.reference = $1", reference))
            using (var lecteur = commande.ExecuteReader())
            {
                if (!lecteur.Read())
                    throw new ArgumentException("Journée de vente inconnue : " + reference);
                journee._NoEntVte = lecteur.GetInt64(0);
                journee._DateVte = lecteur.GetDateTime(1);
                journee._NoMagasin = lecteur.GetInt64(2);
                journee._CodeMagasin = lecteur.GetString(3);
                journee._Caisse = lecteur.GetInt32(4);
                journee._Creation = lecteur.GetBoolean(5);
            }
            using (var commande = ctx.Commande("select no_monnaies, symbole, decimales, culture, principale from monnaies"))
            using (var lecteur = commande.ExecuteReader())
            {
                while (lecteur.Read())
                    journee._Monnaies[lecteur.GetInt64(0)] = new Monnaie() { No = lecteur.GetInt64(0), Symbole = lecteur.GetString(1), Decimales = lecteur.GetInt32(2), Culture = lecteur.GetString(3), Principale = lecteur.GetBoolean(4) };
            }
            return journee;
        }

        /// <summary>
        /// Vrai tant qu'aucune gestion de caisse de la journée n'est enregistrée.
        /// </summary>
        public bool IsCreation()
        {
            return _Creation;
        }

        public DateTime GetEntVteDateVte()
        {
            return _DateVte;
        }

        public string GetCodeMagasin()
        {
            return _CodeMagasin;
        }

        public long GetEntVteCaisse()
        {
            return _Caisse;
        }

        public long GetEntVteNoMagasin()
        {
            return _NoMagasin;
        }

        private Monnaie GetMonnaie(long? noMonnaies)
        {
            return noMonnaies.HasValue ? _Monnaies[noMonnaies.Value] : _Monnaies.Values.First(m => m.Principale);
        }

        /// <summary>
        /// Format des montants de la monnaie (la monnaie principale si null), modifiable.
        /// </summary>
        public NumberFormatInfo GetNumberFormatInfo(long? noMonnaies)
        {
            var monnaie = GetMonnaie(noMonnaies);
            var nfi = (NumberFormatInfo)new CultureInfo(monnaie.Culture).NumberFormat.Clone();
            nfi.CurrencySymbol = monnaie.Symbole;
            nfi.CurrencyDecimalDigits = monnaie.Decimales;
            return nfi;
        }

        public string GetSymboleMonnaire(long noMonnaies)
        {
            return GetMonnaie(noMonnaies).Symbole;
        }

        /// <summary>
        /// Gestion de caisse de la journée dans cette monnaie (la monnaie principale si null) : celle
        /// déjà en cours, sinon celle de la base, sinon une nouvelle. Ses totaux calculés sont le
        /// nouveau fonds laissé par la journée précédente de la caisse et les espèces de la journée
        /// moins ses frais de caisse.
        /// </summary>
        public GestionCaisse GetGestionCaisse(long? noMonnaies)
        {
            var no = GetMonnaie(noMonnaies).No;
            GestionCaisse gestionCaisse;
            if (_GestionsCaisse.TryGetValue(no, out gestionCaisse))
                return gestionCaisse;
            using (var ctx = new ContexteFrontEnd(new ProgressTraitment()))
            {
                TClassTables ligne;
                using (var commande = ctx.Commande("select * from gestioncaisse where no_entvte = $1 and no_monnaies = $2", _NoEntVte, no))
                using (var lecteur = commande.ExecuteReader())
                    ligne = new TClassTables(lecteur.Read() ? lecteur : null, new Ref_GestionCaisse(), ctx);
                if (ligne.Nouveau)
                    ligne["no_monnaies"] = no;
                gestionCaisse = new GestionCaisse(ligne, this);
                var donnees = CalCulRemiseEnBanque(ctx, gestionCaisse, no, false);
                gestionCaisse.TotalCalCulRemiseBanque = donnees.TotalEspece - donnees.TotalFraisDeCaisse;
                using (var commande = ctx.Commande("select g.no_entvte, g.fondcaisse, g.remisebanque from gestioncaisse g join entvte e on e.no_entvte = g.no_entvte where e.no_magasin = $1 and e.caisse = $2 and e.date_vte < $3 and g.no_monnaies = $4 order by e.date_vte desc limit 1", _NoMagasin, (int)_Caisse, _DateVte, no))
                using (var lecteur = commande.ExecuteReader())
                {
                    if (lecteur.Read())
                    {
                        var veille = new DonneesRemiseBanque() { FondDeCaisse = lecteur.GetDecimal(1) };
                        var remise = lecteur.GetDecimal(2);
                        var noVeille = lecteur.GetInt64(0);
                        lecteur.Close();
                        Totaux(ctx, noVeille, no, veille);
                        gestionCaisse.TotalCalCulFondCaisse = veille.GetNewFond(remise);
                    }
                }
            }
            return gestionCaisse;
        }

        /// <summary>
        /// Fonds de caisse, frais de caisse et espèces de la journée dans cette monnaie. Le fonds
        /// est celui de la gestion de caisse en cours, ou celui enregistré si FondEnregistre.
        /// </summary>
        public DonneesRemiseBanque CalCulRemiseEnBanque(ContexteFrontEnd ctx, GestionCaisse gestionCaisse, long noMonnaies, bool FondEnregistre)
        {
            var donnees = new DonneesRemiseBanque() { FondDeCaisse = gestionCaisse.FondCaisse };
            if (FondEnregistre)
            {
                using (var commande = ctx.Commande("select coalesce(sum(fondcaisse), 0) from gestioncaisse where no_entvte = $1 and no_monnaies = $2", _NoEntVte, noMonnaies))
                    donnees.FondDeCaisse = (decimal)commande.ExecuteScalar();
            }
            Totaux(ctx, _NoEntVte, noMonnaies, donnees);
            return donnees;
        }

        private static void Totaux(ContexteFrontEnd ctx, long noEntVte, long noMonnaies, DonneesRemiseBanque donnees)
        {
            using (var commande = ctx.Commande("select (select coalesce(sum(montant), 0) from especes where no_entvte = $1 and no_monnaies = $2), (select coalesce(sum(montant), 0) from fraiscaisse where no_entvte = $1 and no_monnaies = $2)", noEntVte, noMonnaies))
            using (var lecteur = commande.ExecuteReader())
            {
                lecteur.Read();
                donnees.TotalEspece = lecteur.GetDecimal(0);
                donnees.TotalFraisDeCaisse = lecteur.GetDecimal(1);
            }
        }

        /// <summary>
        /// Contrôle l'état de la journée : advenue, caisse ouverte, caisse fermée, journée non
        /// clôturée. La première erreur trouvée est signalée au handler et refuse l'enregistrement.
        /// </summary>
        public bool CheckData(ContexteFrontEnd ctx, EventHandler<ErreurEventArgs> handler)
        {
            ErrorMessage? erreur = null;
            using (ctx)
            using (var commande = ctx.Commande("select date_vte > current_date, ouverture, fermeture, cloture from entvte where no_entvte = $1", _NoEntVte))
            using (var lecteur = commande.ExecuteReader())
            {
                lecteur.Read();
                if (lecteur.GetBoolean(0))
                    erreur = ErrorMessage.ErrorNotAvenue;
                else if (!lecteur.GetBoolean(1))
                    erreur = ErrorMessage.ErrorNotOvertureCellule;
                else if (!lecteur.GetBoolean(2))
                    erreur = ErrorMessage.ErrorNotFermeture;
                else if (lecteur.GetBoolean(3))
                    erreur = ErrorMessage.ErrorClosCaisse;
            }
            if (erreur.HasValue)
                handler(this, new ErreurEventArgs() { Erreur = erreur.Value });
            return !erreur.HasValue;
        }

        /// <summary>
        /// Enregistre les champs modifiés des gestions de caisse de la journée, dans la transaction
        /// du contexte.
        /// </summary>
        public override void Sauvegarder(ContexteFrontEnd ctx)
        {
            foreach (var gestionCaisse in _GestionsCaisse.Values)
            {
                var champs = gestionCaisse.Ligne.Modifies.Where(c => c != "no_monnaies").ToList();
                var valeurs = new List<object>() { _NoEntVte, gestionCaisse.No_Monnaies };
                valeurs.AddRange(champs.Select(c => gestionCaisse.Ligne[c]));
                var sql = "insert into gestioncaisse (no_entvte, no_monnaies" + string.Concat(champs.Select(c => ", " + c))
                    + ") values ($1, $2" + string.Concat(champs.Select((c, i) => ", $" + (i + 3)))
                    + ") on conflict (no_entvte, no_monnaies) do " + (champs.Count == 0 ? "nothing" : "update set " + string.Join(", ", champs.Select(c => c + " = excluded." + c)));
                using (var commande = ctx.Commande(sql, valeurs.ToArray()))
                    commande.ExecuteNonQuery();
                gestionCaisse.Ligne.Modifies.Clear();
                gestionCaisse.Ligne.Nouveau = false;
                _Creation = false;
            }
        }

        /// <summary>
        /// Fonds de caisse et remise en banque de la journée dans une monnaie (une ligne de
        /// gestioncaisse), avec le détail des billets et pièces de chacun.
        /// </summary>
        public class GestionCaisse
        {
            internal readonly TClassTables Ligne;

            /// <summary>
            /// Une ligne nouvelle est dans la monnaie principale. La gestion de caisse devient celle
            /// de la journée pour sa monnaie.
            /// </summary>
            public GestionCaisse(TClassTables ligne, MetierJourneeVente journee)
            {
                Ligne = ligne;
                if (ligne["no_monnaies"] == null)
                    ligne["no_monnaies"] = journee.GetMonnaie(null).No;
                MonnaiesFondCaisse = new DetailMonnaies(ligne, "fc_");
                MonnaiesRemiseBanque = new DetailMonnaies(ligne, "rb_");
                journee._GestionsCaisse[No_Monnaies] = this;
            }

            public long No_Monnaies { get { return Convert.ToInt64(Ligne["no_monnaies"]); } }
            public decimal FondCaisse { get { return Convert.ToDecimal(Ligne["fondcaisse"]); } set { Ligne["fondcaisse"] = value; } }
            public decimal RemiseBanque { get { return Convert.ToDecimal(Ligne["remisebanque"]); } set { Ligne["remisebanque"] = value; } }
            public DetailMonnaies MonnaiesFondCaisse { get; private set; }
            public DetailMonnaies MonnaiesRemiseBanque { get; private set; }
            /// <summary>Nouveau fonds laissé par la journée précédente, null s'il n'y en a pas.</summary>
            public decimal? TotalCalCulFondCaisse { get; internal set; }
            /// <summary>Espèces de la journée moins ses frais de caisse.</summary>
            public decimal? TotalCalCulRemiseBanque { get; internal set; }
        }

        /// <summary>
        /// Nombre de billets (B) et de pièces (P, PC pour les centimes) d'un comptage.
        /// </summary>
        public class DetailMonnaies
        {
            private static readonly Dictionary<string, decimal> Valeurs = new Dictionary<string, decimal>()
            {
                { "b1000", 1000m }, { "b500", 500m }, { "b200", 200m }, { "b100", 100m }, { "b050", 50m }, { "b020", 20m }, { "b010", 10m }, { "b005", 5m },
                { "p010", 10m }, { "p005", 5m }, { "p002", 2m }, { "p001", 1m },
                { "pc50", 0.50m }, { "pc20", 0.20m }, { "pc10", 0.10m }, { "pc05", 0.05m }, { "pc02", 0.02m }, { "pc01", 0.01m },
            };

            private readonly TClassTables _Ligne;
            private readonly string _Prefixe;

            public DetailMonnaies(TClassTables ligne, string prefixe)
            {
                _Ligne = ligne;
                _Prefixe = prefixe;
            }

            private int Get(string champ)
            {
                return Convert.ToInt32(_Ligne[_Prefixe + champ]);
            }

            private void Set(string champ, int nombre)
            {
                _Ligne[_Prefixe + champ] = nombre;
            }

            public int B1000 { get { return Get("b1000"); } set { Set("b1000", value); } }
            public int B500 { get { return Get("b500"); } set { Set("b500", value); } }
            public int B200 { get { return Get("b200"); } set { Set("b200", value); } }
            public int B100 { get { return Get("b100"); } set { Set("b100", value); } }
            public int B050 { get { return Get("b050"); } set { Set("b050", value); } }
            public int B020 { get { return Get("b020"); } set { Set("b020", value); } }
            public int B010 { get { return Get("b010"); } set { Set("b010", value); } }
            public int B005 { get { return Get("b005"); } set { Set("b005", value); } }
            public int P010 { get { return Get("p010"); } set { Set("p010", value); } }
            public int P005 { get { return Get("p005"); } set { Set("p005", value); } }
            public int P002 { get { return Get("p002"); } set { Set("p002", value); } }
            public int P001 { get { return Get("p001"); } set { Set("p001", value); } }
            public int PC50 { get { return Get("pc50"); } set { Set("pc50", value); } }
            public int PC20 { get { return Get("pc20"); } set { Set("pc20", value); } }
            public int PC10 { get { return Get("pc10"); } set { Set("pc10", value); } }
            public int PC05 { get { return Get("pc05"); } set { Set("pc05", value); } }
            public int PC02 { get { return Get("pc02"); } set { Set("pc02", value); } }
            public int PC01 { get { return Get("pc01"); } set { Set("pc01", value); } }

            /// <summary>
            /// Somme des nombres multipliés par leur valeur faciale.
            /// </summary>
            public decimal Total()
            {
                return Valeurs.Sum(v => Get(v.Key) * v.Value);
            }
        }

        /// <summary>
        /// Chiffres de la remise en banque d'une journée dans une monnaie.
        /// </summary>
        public class DonneesRemiseBanque
        {
            public decimal FondDeCaisse { get; set; }
            public decimal TotalFraisDeCaisse { get; set; }
            public decimal TotalEspece { get; set; }

            /// <summary>
            /// Espèces en caisse : fonds de caisse, moins les frais de caisse, plus les espèces.
            /// </summary>
            public decimal EspeseEnCaisse { get { return FondDeCaisse - TotalFraisDeCaisse + TotalEspece; } }

            /// <summary>
            /// Nouveau fonds de caisse laissé après cette remise en banque.
            /// </summary>
            public decimal GetNewFond(decimal remise)
            {
                return EspeseEnCaisse - remise;
            }
        }
    }
}
