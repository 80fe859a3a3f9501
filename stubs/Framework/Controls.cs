// Stand-in for the maker's control library and framework controls that Ventes uses: plain
// WinForms controls with the members the screens call (ZalvarenControl, LienSGBDM.UIs,
// AvTextBox.AvRechFile, AvForm.VCtrlHotSpot).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Npgsql;

namespace ZalvarenControl
{
	public class VUserControl : UserControl { }

	public class VPanel : Panel { }

	public class VLabel : Label { }

	public class VCheckBox : CheckBox
	{
		public Image ImageFromIconPack { get { return Image; } set { Image = value; } }
	}

	/// <summary>A line between two areas, horizontal or vertical.</summary>
	public class VSeparator : Control
	{
		public Color ColorStart { get; set; }
		public Color ColorEnd { get; set; }
		public bool InverseColor { get; set; }
		public bool VerticalSeparator { get; set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			var r = ClientRectangle;
			if(VerticalSeparator)
				ControlPaint.DrawBorder3D(e.Graphics, r.Width / 2 - 1, 0, 2, r.Height, InverseColor ? Border3DStyle.Sunken : Border3DStyle.Raised);
			else
				ControlPaint.DrawBorder3D(e.Graphics, 0, r.Height / 2 - 1, r.Width, 2, InverseColor ? Border3DStyle.Sunken : Border3DStyle.Raised);
		}
	}

	/// <summary>A number box that raises DataChanged when its value changes.</summary>
	public class VNumericUpDown : NumericUpDown
	{
		public event EventHandler DataChanged;

		public int ValueInt { get { return (int)Value; } set { Value = value; } }

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			DataChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>A number typed is taken when the focus leaves the box.</summary>
		protected override void OnLeave(EventArgs e)
		{
			ValidateEditText();
			base.OnLeave(e);
		}
	}
}

namespace LienSGBDM.UIs
{
	/// <summary>The table that the schema-bound controls of a screen edit.</summary>
	public class FileSchema : Component
	{
		public FileSchema(IContainer container)
		{
			container.Add(this);
		}

		public string Table { get; set; }
	}

	/// <summary>An amount box bound to a field (Champs) of the FileSchema's table.</summary>
	public class SchemaNumericUpDown : ZalvarenControl.VNumericUpDown
	{
		public SchemaNumericUpDown()
		{
			Minimum = -1000000000m;
			Maximum = 1000000000m;
		}

		public string Champs { get; set; }
		public FileSchema FileSchema { get; set; }
	}
}

namespace AvTextBox
{
	/// <summary>
	/// Chooses a record of a table (TableToUse) from a list read from the database; NextGenChoix is
	/// the number of the record chosen. DataValidated is raised when a record is chosen, by the user
	/// or by setting NextGenChoix.
	/// </summary>
	public class AvRechFile : UserControl
	{
		public enum table { SaisieMonnaies }

		class Choix
		{
			public long No;
			public string Texte;
			public override string ToString() { return Texte; }
		}

		readonly ComboBox _Liste = new ComboBox() { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
		long? _NextGenChoix;

		public event EventHandler DataValidated;

		public AvRechFile()
		{
			Controls.Add(_Liste);
			_Liste.SelectionChangeCommitted += (s, e) => NextGenChoix = ((Choix)_Liste.SelectedItem).No;
		}

		public Size FormSize { get; set; }
		public string IgnoreRef { get; set; }
		public int MaxLength { get; set; }
		public table TableToUse { get; set; }

		public long? NextGenChoix
		{
			get { return _NextGenChoix; }
			set
			{
				_NextGenChoix = value;
				if(_Liste.Items.Count == 0)
					Charger();
				foreach(Choix choix in _Liste.Items)
					if(choix.No == value)
						_Liste.SelectedItem = choix;
				DataValidated?.Invoke(this, EventArgs.Empty);
			}
		}

		protected override void OnValidated(EventArgs e)
		{
			base.OnValidated(e);
			DataValidated?.Invoke(this, EventArgs.Empty);
		}

		void Charger()
		{
			// The one table this screen searches: the currencies.
			using(var connexion = new NpgsqlConnection(LienSGBDM.SGBDM.ChaineConnexion))
			{
				connexion.Open();
				using(var commande = new NpgsqlCommand("select no_monnaies, code || ' - ' || libelle from monnaies order by no_monnaies", connexion))
				using(var lecteur = commande.ExecuteReader())
					while(lecteur.Read())
						_Liste.Items.Add(new Choix() { No = lecteur.GetInt64(0), Texte = lecteur.GetString(1) });
			}
		}
	}
}

namespace AvForm
{
	/// <summary>
	/// Marks a control with a message code. The texts of the codes are not held here, so the mark
	/// shows the code as a number.
	/// </summary>
	public class VCtrlHotSpot
	{
		public VCtrlHotSpot(Control controle, int code)
		{
			var marque = controle.Controls["VCtrlHotSpot"] ?? new Label() { Name = "VCtrlHotSpot", AutoSize = true, ForeColor = Color.White, BackColor = Color.Red };
			marque.Text = code.ToString();
			controle.Controls.Add(marque);
			marque.BringToFront();
		}
	}
}
