using System;
using System.Configuration;
using System.Linq;
using System.Windows.Forms;
using ImpressionDirect;
using LienSGBDM;
using Ventes.GestionVente;
using Ventes.NF525;

namespace RemiseBanqueHost
{
	/// <summary>
	/// The record window's part: takes the session from its settings, opens the bank deposit (or,
	/// with --fond, the till float) of the sales day whose reference is given, and saves it with
	/// Valider. --aveugle counts blind.
	/// Usage: RemiseBanqueHost.exe reference [--fond] [--aveugle]
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			var settings = ConfigurationManager.AppSettings;
			SGBDM.Replicateur.CurrentToken.CodeCaisse = int.Parse(settings["CodeCaisse"]);
			SGBDM.Replicateur.CurrentToken.NoMagasin = settings["NoMagasin"];
			SGBDM.Replicateur.CurrentRights.UnionWith(settings["Droits"].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
			Parametre.CurrentUser.Params.LocalComportement.OptionVente.OpenTiroirFC = bool.Parse(settings["OpenTiroirFC"]);
			ParamIDirect.OptionIDirect.PortTiroir.Port = settings["PortTiroir"];

			Application.EnableVisualStyles();
			var fenetre = new Form() { StartPosition = FormStartPosition.CenterScreen };
			var remise = new RemiseBanqueNF525() { FondDeCaisse = args.Contains("--fond"), Dock = DockStyle.Fill };
			((SaisieMonnaies)remise.Controls.Find("saisieMonnaies1", true)[0]).Aveugle = args.Contains("--aveugle");
			var valider = new Button() { Text = "Valider", Dock = DockStyle.Bottom };
			valider.Click += (s, e) =>
			{
				if(remise.Enregistrer())
					fenetre.Close();
			};
			// The record is scaled to the font, but not its fixed-size counting control: 60 more pixels
			// show the figures below it.
			fenetre.ClientSize = new System.Drawing.Size(remise.Width, remise.Height + 60 + valider.Height);
			fenetre.Controls.Add(valider);
			fenetre.Controls.Add(remise);
			remise.Ouvrir(args[0]);
			Application.Run(fenetre);
		}
	}
}
