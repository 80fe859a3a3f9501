/*
 * Drives the bank deposit screen against known days in the test database: its title, currency
 * formatting, refusal of days in error, the row written to gestioncaisse, the cash drawer on load
 * and switching days. Each test empties the session rights with Droits, opens a day by reference,
 * sets controls found by name, then reads labels, the saved row or the drawer port file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using AvTextBox;
using ImpressionDirect;
using LienSGBDM;
using Npgsql;
using Ventes.GestionVente;
using Xunit;
using ZalvarenControl;
using static VentesTests.Outils;

namespace VentesTests
{
	public class RemiseBanqueNF525Tests
	{
		/// <summary>
		/// FondDeCaisse is set before Ouvrir, since the title differs between float and deposit
		/// mode.
		/// </summary>
		static RemiseBanqueNF525 Ouvrir(string reference, bool fondDeCaisse = false)
		{
			var remise = new RemiseBanqueNF525() { FondDeCaisse = fondDeCaisse };
			remise.Ouvrir(reference);
			return remise;
		}

		static string Texte(Control remise, string nom)
		{
			return Ctl<VLabel>(remise, nom).Text;
		}

		[Fact]
		public void TheTitleNamesTheModeTheDayTheStoreAndTheTill()
		{
			Droits();
			// Formatted with the current culture so the check holds on any machine locale.
			var date = string.Format("{0:d}", new DateTime(2026, 6, 1));
			Assert.Equal("Remise en banque : " + date + " magasin PARIS01 caisse 3", Ouvrir("JV-20260601").Title);
			Assert.Equal("Fonds de caisse : " + date + " magasin PARIS01 caisse 3", Ouvrir("JV-20260601", true).Title);
		}

		[Fact]
		public void ChoosingTheCurrencyFillsTheFiguresInItsFormatAndCountsUpdateThem()
		{
			Droits();
			var remise = Ouvrir("JV-20260601");
			var dollar = new CultureInfo("en-US").NumberFormat;
			// Choice 2 picks the second currency, which is expected in the en-US format with a 200
			// deposit and no float.
			Ctl<AvRechFile>(remise, "avMonnaies").NextGenChoix = 2;
			Assert.Equal(string.Format(dollar, "{0:c}", 0m), Texte(remise, "vLFondCaisse"));
			Assert.Equal(string.Format(dollar, "{0:c}", 0m), Texte(remise, "vLFC"));
			Assert.Equal(string.Format(dollar, "{0:c}", 200m), Texte(remise, "vLEs"));
			Assert.Equal(string.Format(dollar, "{0:c}", 200m), Texte(remise, "vLTotal"));
			Assert.Equal(string.Format(dollar, "{0:c}", 200m), Texte(remise, "vLRemiseEnBanque"));
			Assert.Equal(string.Format(dollar, "{0:c}", 0m), Texte(remise, "vNewFc"));

			Ctl<AvRechFile>(remise, "avMonnaies").NextGenChoix = 1;
			// A copy of the fr-FR format with its symbol forced to €.
			var euro = (NumberFormatInfo)new CultureInfo("fr-FR").NumberFormat.Clone();
			euro.CurrencySymbol = "€";
			Assert.Equal(string.Format(euro, "{0:c}", 1090.50m), Texte(remise, "vLTotal"));
			Ctl<VNumericUpDown>(remise, "vB100").ValueInt = 8;
			// The total stays 1090.50: with eight 100 notes the deposit becomes 840.50, and the
			// new float is the rest, 1090.50 − 840.50 = 250.
			Assert.Equal(string.Format(euro, "{0:c}", 840.50m), Texte(remise, "vLRemiseEnBanque"));
			Assert.Equal(string.Format(euro, "{0:c}", 250m), Texte(remise, "vNewFc"));
		}

		[Theory]
		[InlineData("JV-20260603", "150995081")]
		[InlineData("JV-20991231", "150995061")]
		[InlineData("JV-20260605", "150995062")]
		[InlineData("JV-20260604", "150995082")]
		public void ADayInAnErrorStateIsMarkedAndRefused(string reference, string code)
		{
			Droits();
			var remise = Ouvrir(reference);
			// A count gives saving something to refuse; the expected code then appears in the
			// hotspot of the counting panel.
			Ctl<VNumericUpDown>(remise, "vB10").ValueInt = 1;
			Assert.False(remise.Enregistrer());
			Assert.Equal(code, Ctl<Ventes.NF525.SaisieMonnaies>(remise, "saisieMonnaies1").Controls["VCtrlHotSpot"].Text);
		}

		[Fact]
		public void AValidDayIsSavedInGestionCaisse()
		{
			Droits();
			var remise = Ouvrir("JV-20260606");
			Ctl<AvRechFile>(remise, "avMonnaies").NextGenChoix = 1;
			Ctl<VNumericUpDown>(remise, "vB200").ValueInt = 3;
			Ctl<VNumericUpDown>(remise, "vPC20").ValueInt = 2;
			Assert.True(remise.Enregistrer());
			using(var connexion = new NpgsqlConnection(SGBDM.ChaineConnexion))
			{
				connexion.Open();
				using(var commande = new NpgsqlCommand("select g.remisebanque, g.rb_b200, g.rb_pc20, g.fondcaisse from gestioncaisse g join entvte e on e.no_entvte = g.no_entvte where e.reference = 'JV-20260606' and g.no_monnaies = 1", connexion))
				using(var lecteur = commande.ExecuteReader())
				{
					Assert.True(lecteur.Read());
					// 600.40 matches three 200 notes plus two 0.20 coins.
					Assert.Equal(600.40m, lecteur.GetDecimal(0));
					Assert.Equal(3, lecteur.GetInt32(1));
					Assert.Equal(2, lecteur.GetInt32(2));
					Assert.Equal(0m, lecteur.GetDecimal(3));
				}
			}
		}

		[Theory]
		[InlineData(true, 3, "12", 5)]
		[InlineData(false, 3, "12", 0)]
		[InlineData(true, 4, "12", 0)]
		[InlineData(true, 3, "13", 0)]
		public void TheDrawerOpensOnLoadOnlyWhenTheOptionTheTillAndTheStoreMatch(bool option, int caisse, string magasin, int octets)
		{
			Droits();
			// The temp name is deleted so the file exists afterwards only if bytes were sent to
			// the drawer.
			var port = Path.GetTempFileName();
			File.Delete(port);
			ParamIDirect.OptionIDirect.PortTiroir.Port = port;
			Parametre.CurrentUser.Params.LocalComportement.OptionVente.OpenTiroirFC = option;
			SGBDM.Replicateur.CurrentToken.CodeCaisse = caisse;
			SGBDM.Replicateur.CurrentToken.NoMagasin = magasin;
			// Hosted in a shown form so the load step, where the drawer may open, actually runs.
			using(var fenetre = new Form())
			{
				var remise = new RemiseBanqueNF525();
				fenetre.Controls.Add(remise);
				remise.Ouvrir("JV-20260601");
				fenetre.Show();
				// Only option on, till 3 and store 12 together expect 5 bytes; changing any one of
				// them expects none.
				Assert.Equal(octets, File.Exists(port) ? File.ReadAllBytes(port).Length : 0);
			}
		}

		[Fact]
		public void BrowsingSwitchesTheDayAndTheTitle()
		{
			Droits();
			using(var fenetre = new Form())
			{
				var remise = new RemiseBanqueNF525();
				fenetre.Controls.Add(remise);
				remise.Ouvrir("JV-20260601");
				// Browsing retitles the host form and loads the new day, whose counted total is 0.
				remise.Parcourir(Journee("JV-20260602"));
				Assert.Equal("Remise en banque : " + string.Format("{0:d}", new DateTime(2026, 6, 2)) + " magasin PARIS01 caisse 3", fenetre.Text);
				Assert.Equal(0m, Ctl<Ventes.NF525.SaisieMonnaies>(remise, "saisieMonnaies1").Total);
			}
		}
	}
}
