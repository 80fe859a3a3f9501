using System.Windows.Forms;
using LienSGBDM;
using piu_Ventes;
using Xunit;

// The screens read the session (rights, till) from static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VentesTests
{
	static class Outils
	{
		public static T Ctl<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true)[0];
		}

		public static void Droits(params string[] droits)
		{
			SGBDM.Replicateur.CurrentRights.Clear();
			SGBDM.Replicateur.CurrentRights.UnionWith(droits);
		}

		public static MetierJourneeVente Journee(string reference)
		{
			using(var lecteur = new RepGestionSQL.SQLDirectReader())
				return MetierJourneeVente.LoadEntVte(new ContexteFrontEnd(lecteur), reference, false, false, false);
		}
	}
}
