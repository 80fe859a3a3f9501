// Stand-in for the maker's business-object and record framework that Ventes uses (RepMetier,
// TemplateRecord): the called members only, and the record cycle that the screens' overrides imply.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace RepMetier
{
	/// <summary>A business object, saved as a whole.</summary>
	public abstract class CMetier
	{
		/// <summary>The context a business object works in.</summary>
		public class ContexteCMetier
		{
		}

		public abstract void Sauvegarder(LienSGBDM.ContexteFrontEnd contexte);
	}

	/// <summary>
	/// One row of a table (the reference describes the table, the context is the business object's):
	/// its values by field, and the fields changed since it was read. A row built without a record is
	/// a new one.
	/// </summary>
	public class TClassTables
	{
		readonly Dictionary<string, object> _Valeurs = new Dictionary<string, object>();
		readonly HashSet<string> _Modifies = new HashSet<string>();

		public TClassTables(IDataRecord enregistrement, object reference, CMetier.ContexteCMetier contexte)
		{
			Nouveau = enregistrement == null;
			for(int i = 0; enregistrement != null && i < enregistrement.FieldCount; i++)
				_Valeurs[enregistrement.GetName(i)] = enregistrement.GetValue(i);
		}

		public bool Nouveau { get; set; }

		public object this[string champ]
		{
			get
			{
				object valeur;
				return _Valeurs.TryGetValue(champ, out valeur) && !(valeur is DBNull) ? valeur : null;
			}
			set
			{
				_Valeurs[champ] = value;
				_Modifies.Add(champ);
			}
		}

		public ICollection<string> Modifies { get { return _Modifies; } }
	}
}

namespace TemplateRecord
{
	/// <summary>
	/// A record screen hosted by the record window. Ouvrir loads it: with a reference through
	/// ModificationMetier and GetTitleOnUpdate, without through CreationMetier and GetTitleOnCreate,
	/// then DataLoaded. Enregistrer saves it: CheckData, then the business object's save. Parcourir
	/// moves to another record: SetBrowseContext, then DataLoaded.
	/// </summary>
	public abstract class RecordMetier : UserControl
	{
		protected object _Reference;
		RepMetier.CMetier _Metier;

		public string Title { get; private set; }

		protected abstract RepMetier.CMetier ModificationMetier(RepGestionSQL.SQLDirectReader LoadingTraitment);
		protected abstract RepMetier.CMetier CreationMetier();
		protected abstract string GetSQLTableName();
		protected abstract string GetTitleOnCreate();
		protected abstract string GetTitleOnUpdate();
		protected abstract void DataLoaded(object LoadedData);
		protected abstract bool CheckData();

		public virtual void SetBrowseContext(object Data)
		{
		}

		public void Ouvrir(object reference)
		{
			_Reference = reference;
			if(reference != null)
			{
				using(var lecteur = new RepGestionSQL.SQLDirectReader())
					_Metier = ModificationMetier(lecteur);
				Title = GetTitleOnUpdate();
			}
			else
			{
				_Metier = CreationMetier();
				Title = GetTitleOnCreate();
			}
			if(FindForm() != null)
				FindForm().Text = Title;
			DataLoaded(_Metier);
		}

		public bool Enregistrer()
		{
			if(!CheckData())
				return false;
			LienSGBDM.SGBDM.Action(FindForm(), c => _Metier.Sauvegarder(c));
			return true;
		}

		public void Parcourir(RepMetier.CMetier metier)
		{
			SetBrowseContext(metier);
			_Metier = metier;
			Title = GetTitleOnUpdate();
			DataLoaded(metier);
		}
	}
}
