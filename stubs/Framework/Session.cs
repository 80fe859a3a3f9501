// Stand-in for the maker's data access, session and resource framework that Ventes uses
// (LienSGBDM, RepGestionSQL, logger, LoadResources, Serveur.Consts, ImpressionDirect): the called
// members only. The session is set by the host program from its settings; the database is
// PostgreSQL, reached through the BACKEND_DB setting.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Npgsql;

namespace LienSGBDM
{
	public static class SGBDM
	{
		/// <summary>Connection string of the database, from the BACKEND_DB setting.</summary>
		public static string ChaineConnexion = Environment.GetEnvironmentVariable("BACKEND_DB") ?? "Host=localhost;Username=backend;Password=backend;Database=backend";

		/// <summary>The session of the user signed in on this till.</summary>
		public static Replicateur Replicateur = new Replicateur();

		/// <summary>Runs an action on a new database context, in one transaction.</summary>
		public static void Action(Form form, Action<ContexteFrontEnd> action)
		{
			Action(form, action, null);
		}

		/// <summary>
		/// Runs the work on a new database context, in one transaction, then, once committed, the
		/// display of its result.
		/// </summary>
		public static void Action(Form form, Action<ContexteFrontEnd> traitement, Action<ContexteFrontEnd> affichage)
		{
			using(var contexte = new ContexteFrontEnd(new logger.ProgressTraitment()))
			{
				contexte.Transaction = contexte.Connexion.BeginTransaction();
				traitement(contexte);
				contexte.Transaction.Commit();
				affichage?.Invoke(contexte);
			}
		}
	}

	public class Replicateur
	{
		public Droits CurrentRights = new Droits();
		public Jeton CurrentToken = new Jeton();
	}

	/// <summary>Rights of the signed-in user.</summary>
	public class Droits : HashSet<string>
	{
		public bool ContainsAll(params string[] droits)
		{
			return droits.All(Contains);
		}
	}

	/// <summary>Where the session runs: till code and store number.</summary>
	public class Jeton
	{
		public int CodeCaisse;
		public string NoMagasin;
	}

	/// <summary>A database context: an open connection and, within an action, its transaction.</summary>
	public class ContexteFrontEnd : RepMetier.CMetier.ContexteCMetier, IDisposable
	{
		readonly bool _Proprietaire;

		public ContexteFrontEnd(RepGestionSQL.SQLDirectReader lecteur)
		{
			Connexion = lecteur.Connexion;
		}

		public ContexteFrontEnd(logger.ProgressTraitment traitement)
		{
			Connexion = new NpgsqlConnection(SGBDM.ChaineConnexion);
			Connexion.Open();
			_Proprietaire = true;
		}

		public NpgsqlConnection Connexion { get; private set; }
		public NpgsqlTransaction Transaction { get; set; }

		public NpgsqlCommand Commande(string sql, params object[] parametres)
		{
			var commande = new NpgsqlCommand(sql, Connexion, Transaction);
			foreach(var parametre in parametres)
				commande.Parameters.Add(new NpgsqlParameter() { Value = parametre ?? DBNull.Value });
			return commande;
		}

		public void Dispose()
		{
			if(_Proprietaire)
				Connexion.Dispose();
		}
	}

	/// <summary>User and application parameters.</summary>
	public static class Parametre
	{
		public static ParametresApplication Params = new ParametresApplication();
		public static Utilisateur CurrentUser = new Utilisateur();

		public class ParametresApplication
		{
			public bool DesignMode;
		}

		public class Utilisateur
		{
			public ParametresUtilisateur Params = new ParametresUtilisateur();
		}

		public class ParametresUtilisateur
		{
			public Comportement LocalComportement = new Comportement();
		}

		public class Comportement
		{
			public OptionsVente OptionVente = new OptionsVente();
		}

		public class OptionsVente
		{
			/// <summary>Open the cash drawer when a till float or deposit is opened.</summary>
			public bool OpenTiroirFC;
		}
	}
}

namespace RepGestionSQL
{
	/// <summary>The open connection on which a record is loaded.</summary>
	public class SQLDirectReader : IDisposable
	{
		public SQLDirectReader()
		{
			Connexion = new NpgsqlConnection(LienSGBDM.SGBDM.ChaineConnexion);
			Connexion.Open();
		}

		public NpgsqlConnection Connexion { get; private set; }

		public void Dispose()
		{
			Connexion.Dispose();
		}
	}
}

namespace logger
{
	/// <summary>A processing whose progress would be shown to the user.</summary>
	public class ProgressTraitment
	{
	}
}

namespace LoadResources
{
	/// <summary>
	/// Texts of the resource pack. No pack is held here: a text stands for itself.
	/// </summary>
	public static class LoadPack
	{
		public static string Translate(string texte)
		{
			return texte;
		}
	}
}

namespace Serveur.Consts
{
	public static class CSTRights
	{
		/// <summary>Enter the total of a float or deposit directly.</summary>
		public const string GESCOM_NF525_MODIFONDREMISE = "GESCOM_NF525_MODIFONDREMISE";
	}
}

namespace ImpressionDirect
{
	/// <summary>
	/// The till's devices. The cash drawer is a device: this stand-in writes the drawer-kick bytes
	/// (ESC p 0 25 250) to the file that the Port setting names.
	/// </summary>
	public static class ParamIDirect
	{
		public static Options OptionIDirect = new Options();

		public class Options
		{
			public Tiroir PortTiroir = new Tiroir();
		}

		public class Tiroir
		{
			public string Port;

			public void OpenTiroir(LienSGBDM.ContexteFrontEnd contexte)
			{
				using(var port = new FileStream(Port, FileMode.Append))
					port.Write(new byte[] { 0x1B, 0x70, 0x00, 0x19, 0xFA }, 0, 5);
			}
		}
	}
}
