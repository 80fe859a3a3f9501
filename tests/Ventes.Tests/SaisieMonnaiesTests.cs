/*
 * Tests the coin and note counting panel on its own: it is loaded from a sales day in float or
 * deposit mode, then counts, the direct-total box or the currency picker are set, and Total, the
 * record from GetGestionCaisse and the raised events are read back. The right
 * GESCOM_NF525_MODIFONDREMISE, set through Droits, decides whether the total may be typed instead
 * of counted.
 */
using System;
using AvTextBox;
using LienSGBDM.UIs;
using Serveur.Consts;
using Ventes.NF525;
using Xunit;
using ZalvarenControl;
using static VentesTests.Outils;

namespace VentesTests
{
	public class SaisieMonnaiesTests
	{
		/// <summary>
		/// Aveugle goes before SetGestionCaisse, as blind mode decides which record the load starts
		/// from.
		/// </summary>
		static SaisieMonnaies Saisie(string reference, bool fondCaisse, bool aveugle = false)
		{
			var saisie = new SaisieMonnaies() { Aveugle = aveugle };
			saisie.SetGestionCaisse(Journee(reference), fondCaisse);
			return saisie;
		}

		[Fact]
		public void CountsTypedGiveTheTotalAndRaiseEvValeurs()
		{
			Droits();
			var saisie = Saisie("JV-20260602", false);
			var evenements = 0;
			saisie.EvValeurs += (s, e) => evenements++;
			Ctl<VNumericUpDown>(saisie, "vB100").ValueInt = 3;
			Ctl<VNumericUpDown>(saisie, "vP2").ValueInt = 2;
			Ctl<VNumericUpDown>(saisie, "vPC5").ValueInt = 1;
			// 304.05 = 3 × 100 + 2 × 2 + 1 × 0.05, the same sum that lands in RemiseBanque.
			Assert.Equal(304.05m, saisie.Total);
			Assert.Equal(3, saisie.GetGestionCaisse().MonnaiesRemiseBanque.B100);
			Assert.Equal(304.05m, saisie.GetGestionCaisse().RemiseBanque);
			// At least one EvValeurs per count changed; the exact number is left open.
			Assert.True(evenements >= 3);
		}

		[Fact]
		public void FloatAndDepositModesLoadTheirOwnCountsAndTotal()
		{
			Droits();
			var fond = Saisie("JV-20260601", true);
			Assert.Equal(150m, fond.Total);
			Assert.Equal(1, Ctl<VNumericUpDown>(fond, "vB50").ValueInt);
			var remise = Saisie("JV-20260601", false);
			// The same day loads its own counts per mode: 150 with one 50 note for the float,
			// 940.50 with nine 100 notes for the deposit.
			Assert.Equal(940.50m, remise.Total);
			Assert.Equal(9, Ctl<VNumericUpDown>(remise, "vB100").ValueInt);
			Assert.Equal(1, Ctl<VNumericUpDown>(remise, "vPC50").ValueInt);
			Assert.Equal(1L, remise.GetMonnaies());
		}

		[Fact]
		public void WithTheRightTheTotalIsEnteredDirectlyWithoutItItIsCounted()
		{
			Droits(CSTRights.GESCOM_NF525_MODIFONDREMISE);
			var saisie = Saisie("JV-20260602", false);
			var check = Ctl<VCheckBox>(saisie, "vCheckTotal");
			Assert.True(check.Enabled);
			// Ticking swaps the counts for the typed total, filled with the day's amount for the
			// mode: 627.60 for the deposit, 150 for the float.
			check.Checked = true;
			Assert.True(Ctl<SchemaNumericUpDown>(saisie, "vTotal").Enabled);
			Assert.False(Ctl<VNumericUpDown>(saisie, "vB100").Enabled);
			Assert.Equal(627.60m, saisie.Total);
			var fond = Saisie("JV-20260602", true);
			Ctl<VCheckBox>(fond, "vCheckTotal").Checked = true;
			Assert.Equal(150m, fond.Total);

			Droits();
			var sansDroit = Saisie("JV-20260601", false);
			// Without the right the box stays off, so currency 2 shows its counted total, 0, not
			// the 200 that a ticked total shows.
			Ctl<AvRechFile>(sansDroit, "avMonnaies").NextGenChoix = 2;
			Assert.False(Ctl<VCheckBox>(sansDroit, "vCheckTotal").Enabled);
			Assert.False(Ctl<SchemaNumericUpDown>(sansDroit, "vTotal").Enabled);
			Assert.Equal(0m, sansDroit.Total);
		}

		[Fact]
		public void ChoosingTheOtherCurrencyLoadsItsRecordAndRaisesDataValidated()
		{
			Droits(CSTRights.GESCOM_NF525_MODIFONDREMISE);
			var saisie = Saisie("JV-20260601", false);
			var valide = 0;
			saisie.DataValidated += (s, e) => valide++;
			// With the right, switching currency raises DataValidated once and ticks the box for
			// the new record.
			Ctl<AvRechFile>(saisie, "avMonnaies").NextGenChoix = 2;
			Assert.Equal(1, valide);
			Assert.Equal(2L, saisie.GetGestionCaisse().No_Monnaies);
			Assert.Equal(200m, saisie.Total);
			Assert.True(Ctl<VCheckBox>(saisie, "vCheckTotal").Checked);
			Assert.True(Ctl<SchemaNumericUpDown>(saisie, "vTotal").Enabled);
			Assert.False(Ctl<VNumericUpDown>(saisie, "vB100").Enabled);
		}

		[Fact]
		public void BlindModeStartsFromAnUnsavedEmptyRecord()
		{
			Droits(CSTRights.GESCOM_NF525_MODIFONDREMISE);
			var journee = Journee("JV-20260601");
			// Blind mode starts on a fresh currency 1 record: no counts, no float.
			var saisie = new SaisieMonnaies() { Aveugle = true };
			saisie.SetGestionCaisse(journee, false);
			Assert.Equal(0m, saisie.Total);
			Assert.Equal(0, Ctl<VNumericUpDown>(saisie, "vB100").ValueInt);
			Assert.Equal(1L, saisie.GetGestionCaisse().No_Monnaies);
			Assert.Equal(0m, saisie.GetGestionCaisse().FondCaisse);

			// The unsaved record has no calculated deposit: ticking the total keeps the one shown.
			var suite = new SaisieMonnaies();
			suite.SetGestionCaisse(journee, false);
			Ctl<VCheckBox>(suite, "vCheckTotal").Checked = true;
			Assert.Equal(0m, suite.Total);
		}

		[Fact]
		public void ATypedTotalLandsInTheFieldOfTheMode()
		{
			Droits(CSTRights.GESCOM_NF525_MODIFONDREMISE);
			foreach(var fondCaisse in new[] { true, false })
			{
				var saisie = Saisie("JV-20260601", fondCaisse);
				Ctl<VCheckBox>(saisie, "vCheckTotal").Checked = true;
				Ctl<SchemaNumericUpDown>(saisie, "vTotal").Value = 321.09m;
				var gestion = saisie.GetGestionCaisse();
				// Only the mode's own field takes the typed total; the other keeps its loaded
				// value.
				Assert.Equal(fondCaisse ? 321.09m : 150m, gestion.FondCaisse);
				Assert.Equal(fondCaisse ? 940.50m : 321.09m, gestion.RemiseBanque);
			}
		}
	}
}
