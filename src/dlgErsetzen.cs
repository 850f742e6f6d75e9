/*
 * Edits the category, stars, date and remark columns of the entries selected in the main form's
 * list view, either one entry at a time or for all remaining entries at once. TexteSetzen loads
 * the entry at index nAusgewaehlt into the controls, and Uebernahme writes back only the fields
 * whose checkbox is ticked, marking the main form as changed. Each editable field can swap between
 * the entry's own text and a stored note from the main form's note array, which the plus buttons
 * overwrite. Categories typed during editing are added to the combo box and copied into the main
 * form's category list when the dialog closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELLELOR {
	public class dlgErsetzen : System.Windows.Forms.Form {

		//[übergebene Variablen]
		//nach oben: bool
		//nach unten: Hauptform
		//Eindimensionales Array mit Länge String, Spaltenanzahl
		private string [] astrText;
		/// <summary>
		/// Same array object as the main form's astrNotiz, so the plus buttons change the notes
		/// there directly; indices 3 to 6 hold the notes for category, stars, date and remark.
		/// </summary>
		private string [] astrNotiz;
		private int         AnzahlSpalten = 7;

		//Anzahl der Notizen
		private int      AnzahlNotizen = 9;
		/// <summary>
		/// Per field index, true while the field shows the entry's own text and its button reads
		/// Notiz, false while the note is shown and the entry's text waits in astrText.
		/// </summary>
		private bool [] bNotizDavor;
		private string  strNotiz = "Notiz";
		private string  strDavor = "Davor";

		//lokale Variablen
		private Hauptform MF;
		private int nAuswahl;
		/// <summary>
		/// nAuswahl is the number of selected entries, fixed at load; nAusgewaehlt is the index of
		/// the entry being edited, advanced by both Übernahme buttons.
		/// </summary>
		private int nAusgewaehlt;
		private ListViewItem itemA;
		/// <summary>
		/// Same ArrayList as MF.Kategorie; it is only read here to fill the combo box, and Closing
		/// rewrites it through MF.
		/// </summary>
		private ArrayList Kategorie;
		/// <summary>
		/// Set when KategorieEinlisten adds a category; Closing writes back to the main form only
		/// in that case.
		/// </summary>
		private bool bKategorieListeGeaendert;

		private System.Windows.Forms.CheckBox chkBKategorie;
		private System.Windows.Forms.CheckBox chkBStars;
		private System.Windows.Forms.CheckBox chkBBemerkung;
		private System.Windows.Forms.CheckBox chkBDatum;
		private System.Windows.Forms.TextBox txtBStars;
		private System.Windows.Forms.TextBox txtBBemerkung;
		private System.Windows.Forms.Button btnAbbrechen;
		private System.Windows.Forms.Label lblErsatztext;
		private System.Windows.Forms.TextBox txtBFilmtitel;
		private System.Windows.Forms.Label lblFilmtitel;
		private System.Windows.Forms.TextBox txtBDVDNr;
		private System.Windows.Forms.Label lblDVDNr;
		private System.Windows.Forms.Label lblTitelNr;
		private System.Windows.Forms.TextBox txtBTitelNr;
		private System.Windows.Forms.Button btnUebernahmeFuerAlle;
		private System.Windows.Forms.Label lblErsetzen;
		private System.Windows.Forms.Button btnUebernahmeFuerDiesen;
		private System.Windows.Forms.Label lblbtnUebernahme;
		private System.Windows.Forms.Button btnNotizKategorie;
		private System.Windows.Forms.Button btnNotizStars;
		private System.Windows.Forms.Button btnNotizBemerkung;
		private System.Windows.Forms.Button btnNotizDatum;
		private System.Windows.Forms.ComboBox cmBKategorie;
		private System.Windows.Forms.DateTimePicker dTPDatum;
		private System.Windows.Forms.CheckBox chkBFuerAlle;
		private System.Windows.Forms.Button btnNotizKategorieplus;
		private System.Windows.Forms.Button btnNotizStarsplus;
		private System.Windows.Forms.Button btnNotizBemerkungplus;
		private System.Windows.Forms.Button btnNotizDatumplus;
		private System.Windows.Forms.ProgressBar prgBWarten;

		private System.ComponentModel.Container components = null;

		public dlgErsetzen(int iSpalten, int iNotizen, Hauptform obj) {
			InitializeComponent();
			MF = obj;
			AnzahlSpalten = iSpalten;
			AnzahlNotizen = iNotizen;
			// Holds one saved text per column; TexteSetzen writes indices 0 to 6, so iNotizen must
			// be at least 7 and each selected item needs at least 7 subitems.
			astrText = new string[AnzahlNotizen];
			astrNotiz = MF.astrNotiz;
			Kategorie = MF.Kategorie;
			string[] strKategorie = new string[Kategorie.Count];
			Kategorie.CopyTo(strKategorie);
			cmBKategorie.Items.AddRange(strKategorie);
			bNotizDavor = new bool[AnzahlNotizen];
			// Every field starts out showing the entry's own text.
			for (int i = 0; i < AnzahlNotizen; i++) {
				bNotizDavor[i] = true;
			}
			prgBWarten.Visible = false;
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void dlgErsetzen_Load(object sender, System.EventArgs e) {
			nAusgewaehlt = 0;
			nAuswahl = MF.listView.SelectedItems.Count;
			// Setting DialogResult on a modal form closes it, so with nothing selected the dialog
			// ends at once with Cancel.
			if (nAuswahl == 0) {
				this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				return;
			}
			bKategorieListeGeaendert = false;
			TexteSetzen();
			txtBFilmtitel.Enabled = false;
			txtBDVDNr.Enabled = false;
			txtBTitelNr.Enabled = false;
			// With a single entry the bulk actions have nothing extra to do, so they are disabled.
			if (nAuswahl <= 1) {
				btnUebernahmeFuerAlle.Enabled = false;
				chkBFuerAlle.Enabled         = false;
			}
		}

		private void dlgErsetzen_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			if (bKategorieListeGeaendert) {
				// The combo box items, including categories added during editing, replace the
				// whole shared list.
				string[] strKategorie = new string[cmBKategorie.Items.Count];
				cmBKategorie.Items.CopyTo(strKategorie, 0);
				MF.Kategorie.Clear();
				MF.Kategorie.AddRange(strKategorie);
				MF.PruefeKategorien();
			}
		}

		#region Vom Windows Form-Designer generierter Code
		private void InitializeComponent() {
			this.chkBKategorie = new System.Windows.Forms.CheckBox();
			this.chkBStars = new System.Windows.Forms.CheckBox();
			this.chkBBemerkung = new System.Windows.Forms.CheckBox();
			this.dTPDatum = new System.Windows.Forms.DateTimePicker();
			this.chkBDatum = new System.Windows.Forms.CheckBox();
			this.txtBStars = new System.Windows.Forms.TextBox();
			this.txtBBemerkung = new System.Windows.Forms.TextBox();
			this.btnUebernahmeFuerAlle = new System.Windows.Forms.Button();
			this.btnAbbrechen = new System.Windows.Forms.Button();
			this.lblErsetzen = new System.Windows.Forms.Label();
			this.lblErsatztext = new System.Windows.Forms.Label();
			this.txtBFilmtitel = new System.Windows.Forms.TextBox();
			this.txtBDVDNr = new System.Windows.Forms.TextBox();
			this.lblFilmtitel = new System.Windows.Forms.Label();
			this.lblDVDNr = new System.Windows.Forms.Label();
			this.lblTitelNr = new System.Windows.Forms.Label();
			this.txtBTitelNr = new System.Windows.Forms.TextBox();
			this.btnUebernahmeFuerDiesen = new System.Windows.Forms.Button();
			this.lblbtnUebernahme = new System.Windows.Forms.Label();
			this.btnNotizKategorie = new System.Windows.Forms.Button();
			this.btnNotizStars = new System.Windows.Forms.Button();
			this.btnNotizBemerkung = new System.Windows.Forms.Button();
			this.btnNotizDatum = new System.Windows.Forms.Button();
			this.cmBKategorie = new System.Windows.Forms.ComboBox();
			this.chkBFuerAlle = new System.Windows.Forms.CheckBox();
			this.btnNotizKategorieplus = new System.Windows.Forms.Button();
			this.btnNotizStarsplus = new System.Windows.Forms.Button();
			this.btnNotizBemerkungplus = new System.Windows.Forms.Button();
			this.btnNotizDatumplus = new System.Windows.Forms.Button();
			this.prgBWarten = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// chkBKategorie
			// 
			this.chkBKategorie.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkBKategorie.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkBKategorie.Location = new System.Drawing.Point(8, 112);
			this.chkBKategorie.Name = "chkBKategorie";
			this.chkBKategorie.Size = new System.Drawing.Size(120, 27);
			this.chkBKategorie.TabIndex = 4;
			this.chkBKategorie.Text = "Kategorie";
			this.chkBKategorie.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkBStars
			// 
			this.chkBStars.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkBStars.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkBStars.Location = new System.Drawing.Point(8, 152);
			this.chkBStars.Name = "chkBStars";
			this.chkBStars.Size = new System.Drawing.Size(120, 27);
			this.chkBStars.TabIndex = 5;
			this.chkBStars.Text = "Stars";
			this.chkBStars.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// chkBBemerkung
			// 
			this.chkBBemerkung.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkBBemerkung.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkBBemerkung.Location = new System.Drawing.Point(8, 192);
			this.chkBBemerkung.Name = "chkBBemerkung";
			this.chkBBemerkung.Size = new System.Drawing.Size(120, 27);
			this.chkBBemerkung.TabIndex = 6;
			this.chkBBemerkung.Text = "Bemerkung";
			this.chkBBemerkung.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// dTPDatum
			// 
			this.dTPDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dTPDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dTPDatum.Location = new System.Drawing.Point(280, 232);
			this.dTPDatum.Name = "dTPDatum";
			this.dTPDatum.Size = new System.Drawing.Size(112, 27);
			this.dTPDatum.TabIndex = 3;
			this.dTPDatum.Value = new System.DateTime(2007, 4, 19, 0, 0, 0, 0);
			// 
			// chkBDatum
			// 
			this.chkBDatum.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkBDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkBDatum.Location = new System.Drawing.Point(8, 232);
			this.chkBDatum.Name = "chkBDatum";
			this.chkBDatum.Size = new System.Drawing.Size(120, 27);
			this.chkBDatum.TabIndex = 7;
			this.chkBDatum.Text = "Datum";
			this.chkBDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtBStars
			// 
			this.txtBStars.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBStars.Location = new System.Drawing.Point(136, 152);
			this.txtBStars.Name = "txtBStars";
			this.txtBStars.Size = new System.Drawing.Size(400, 27);
			this.txtBStars.TabIndex = 1;
			this.txtBStars.Text = "";
			this.txtBStars.WordWrap = false;
			// 
			// txtBBemerkung
			// 
			this.txtBBemerkung.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBBemerkung.Location = new System.Drawing.Point(136, 192);
			this.txtBBemerkung.Name = "txtBBemerkung";
			this.txtBBemerkung.Size = new System.Drawing.Size(400, 27);
			this.txtBBemerkung.TabIndex = 2;
			this.txtBBemerkung.Text = "";
			this.txtBBemerkung.WordWrap = false;
			// 
			// btnUebernahmeFuerAlle
			// 
			this.btnUebernahmeFuerAlle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUebernahmeFuerAlle.Location = new System.Drawing.Point(296, 296);
			this.btnUebernahmeFuerAlle.Name = "btnUebernahmeFuerAlle";
			this.btnUebernahmeFuerAlle.Size = new System.Drawing.Size(96, 27);
			this.btnUebernahmeFuerAlle.TabIndex = 12;
			this.btnUebernahmeFuerAlle.Text = "für alle";
			this.btnUebernahmeFuerAlle.Click += new System.EventHandler(this.btnUebernahmeFuerAlle_Click);
			// 
			// btnAbbrechen
			// 
			this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAbbrechen.Location = new System.Drawing.Point(480, 296);
			this.btnAbbrechen.Name = "btnAbbrechen";
			this.btnAbbrechen.Size = new System.Drawing.Size(120, 27);
			this.btnAbbrechen.TabIndex = 13;
			this.btnAbbrechen.Text = "Abbrechen";
			// 
			// lblErsetzen
			// 
			this.lblErsetzen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblErsetzen.Location = new System.Drawing.Point(64, 88);
			this.lblErsetzen.Name = "lblErsetzen";
			this.lblErsetzen.Size = new System.Drawing.Size(80, 24);
			this.lblErsetzen.TabIndex = 16;
			this.lblErsetzen.Text = "Ersetzen:";
			this.lblErsetzen.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblErsatztext
			// 
			this.lblErsatztext.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblErsatztext.Location = new System.Drawing.Point(184, 88);
			this.lblErsatztext.Name = "lblErsatztext";
			this.lblErsatztext.Size = new System.Drawing.Size(104, 24);
			this.lblErsatztext.TabIndex = 17;
			this.lblErsatztext.Text = "Ersatztexte";
			this.lblErsatztext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// txtBFilmtitel
			// 
			this.txtBFilmtitel.Enabled = false;
			this.txtBFilmtitel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBFilmtitel.Location = new System.Drawing.Point(56, 8);
			this.txtBFilmtitel.Name = "txtBFilmtitel";
			this.txtBFilmtitel.Size = new System.Drawing.Size(552, 27);
			this.txtBFilmtitel.TabIndex = 19;
			this.txtBFilmtitel.Text = "";
			this.txtBFilmtitel.WordWrap = false;
			// 
			// txtBDVDNr
			// 
			this.txtBDVDNr.Enabled = false;
			this.txtBDVDNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBDVDNr.Location = new System.Drawing.Point(232, 48);
			this.txtBDVDNr.Name = "txtBDVDNr";
			this.txtBDVDNr.Size = new System.Drawing.Size(84, 27);
			this.txtBDVDNr.TabIndex = 20;
			this.txtBDVDNr.Text = "";
			this.txtBDVDNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtBDVDNr.WordWrap = false;
			// 
			// lblFilmtitel
			// 
			this.lblFilmtitel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblFilmtitel.Location = new System.Drawing.Point(8, 8);
			this.lblFilmtitel.Name = "lblFilmtitel";
			this.lblFilmtitel.Size = new System.Drawing.Size(48, 27);
			this.lblFilmtitel.TabIndex = 21;
			this.lblFilmtitel.Text = "Titel";
			this.lblFilmtitel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblDVDNr
			// 
			this.lblDVDNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblDVDNr.Location = new System.Drawing.Point(152, 48);
			this.lblDVDNr.Name = "lblDVDNr";
			this.lblDVDNr.Size = new System.Drawing.Size(72, 27);
			this.lblDVDNr.TabIndex = 22;
			this.lblDVDNr.Text = "DVD-Nr.";
			this.lblDVDNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblTitelNr
			// 
			this.lblTitelNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblTitelNr.Location = new System.Drawing.Point(336, 48);
			this.lblTitelNr.Name = "lblTitelNr";
			this.lblTitelNr.Size = new System.Drawing.Size(72, 27);
			this.lblTitelNr.TabIndex = 24;
			this.lblTitelNr.Text = "Titel-Nr.";
			this.lblTitelNr.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtBTitelNr
			// 
			this.txtBTitelNr.Enabled = false;
			this.txtBTitelNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBTitelNr.Location = new System.Drawing.Point(416, 48);
			this.txtBTitelNr.Name = "txtBTitelNr";
			this.txtBTitelNr.Size = new System.Drawing.Size(84, 27);
			this.txtBTitelNr.TabIndex = 23;
			this.txtBTitelNr.Text = "";
			this.txtBTitelNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.txtBTitelNr.WordWrap = false;
			// 
			// btnUebernahmeFuerDiesen
			// 
			this.btnUebernahmeFuerDiesen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUebernahmeFuerDiesen.Location = new System.Drawing.Point(184, 296);
			this.btnUebernahmeFuerDiesen.Name = "btnUebernahmeFuerDiesen";
			this.btnUebernahmeFuerDiesen.Size = new System.Drawing.Size(96, 27);
			this.btnUebernahmeFuerDiesen.TabIndex = 25;
			this.btnUebernahmeFuerDiesen.Text = "für diesen";
			this.btnUebernahmeFuerDiesen.Click += new System.EventHandler(this.btnUebernahmeFuerDiesen_Click);
			// 
			// lblbtnUebernahme
			// 
			this.lblbtnUebernahme.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblbtnUebernahme.Location = new System.Drawing.Point(72, 296);
			this.lblbtnUebernahme.Name = "lblbtnUebernahme";
			this.lblbtnUebernahme.Size = new System.Drawing.Size(104, 27);
			this.lblbtnUebernahme.TabIndex = 26;
			this.lblbtnUebernahme.Text = "Übernahme";
			this.lblbtnUebernahme.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnNotizKategorie
			// 
			this.btnNotizKategorie.Location = new System.Drawing.Point(544, 112);
			this.btnNotizKategorie.Name = "btnNotizKategorie";
			this.btnNotizKategorie.Size = new System.Drawing.Size(56, 27);
			this.btnNotizKategorie.TabIndex = 27;
			this.btnNotizKategorie.Text = "Notiz";
			this.btnNotizKategorie.Click += new System.EventHandler(this.btnNotizKategorie_Click);
			// 
			// btnNotizStars
			// 
			this.btnNotizStars.Location = new System.Drawing.Point(544, 152);
			this.btnNotizStars.Name = "btnNotizStars";
			this.btnNotizStars.Size = new System.Drawing.Size(56, 27);
			this.btnNotizStars.TabIndex = 28;
			this.btnNotizStars.Text = "Notiz";
			this.btnNotizStars.Click += new System.EventHandler(this.btnNotizStars_Click);
			// 
			// btnNotizBemerkung
			// 
			this.btnNotizBemerkung.Location = new System.Drawing.Point(544, 192);
			this.btnNotizBemerkung.Name = "btnNotizBemerkung";
			this.btnNotizBemerkung.Size = new System.Drawing.Size(56, 27);
			this.btnNotizBemerkung.TabIndex = 29;
			this.btnNotizBemerkung.Text = "Notiz";
			this.btnNotizBemerkung.Click += new System.EventHandler(this.btnNotizBemerkung_Click);
			// 
			// btnNotizDatum
			// 
			this.btnNotizDatum.Location = new System.Drawing.Point(544, 232);
			this.btnNotizDatum.Name = "btnNotizDatum";
			this.btnNotizDatum.Size = new System.Drawing.Size(56, 27);
			this.btnNotizDatum.TabIndex = 30;
			this.btnNotizDatum.Text = "Notiz";
			this.btnNotizDatum.Click += new System.EventHandler(this.btnNotizDatum_Click);
			// 
			// cmBKategorie
			// 
			this.cmBKategorie.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmBKategorie.Location = new System.Drawing.Point(136, 112);
			this.cmBKategorie.Name = "cmBKategorie";
			this.cmBKategorie.Size = new System.Drawing.Size(400, 28);
			this.cmBKategorie.TabIndex = 31;
			// 
			// chkBFuerAlle
			// 
			this.chkBFuerAlle.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.chkBFuerAlle.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.chkBFuerAlle.Location = new System.Drawing.Point(288, 88);
			this.chkBFuerAlle.Name = "chkBFuerAlle";
			this.chkBFuerAlle.Size = new System.Drawing.Size(192, 24);
			this.chkBFuerAlle.TabIndex = 32;
			this.chkBFuerAlle.Text = "für gesamte Auswahl";
			// 
			// btnNotizKategorieplus
			// 
			this.btnNotizKategorieplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizKategorieplus.Location = new System.Drawing.Point(600, 112);
			this.btnNotizKategorieplus.Name = "btnNotizKategorieplus";
			this.btnNotizKategorieplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizKategorieplus.TabIndex = 37;
			this.btnNotizKategorieplus.Text = "+";
			this.btnNotizKategorieplus.Click += new System.EventHandler(this.btnNotizKategorieplus_Click);
			// 
			// btnNotizStarsplus
			// 
			this.btnNotizStarsplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizStarsplus.Location = new System.Drawing.Point(600, 152);
			this.btnNotizStarsplus.Name = "btnNotizStarsplus";
			this.btnNotizStarsplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizStarsplus.TabIndex = 38;
			this.btnNotizStarsplus.Text = "+";
			this.btnNotizStarsplus.Click += new System.EventHandler(this.btnNotizStarsplus_Click);
			// 
			// btnNotizBemerkungplus
			// 
			this.btnNotizBemerkungplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizBemerkungplus.Location = new System.Drawing.Point(600, 192);
			this.btnNotizBemerkungplus.Name = "btnNotizBemerkungplus";
			this.btnNotizBemerkungplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizBemerkungplus.TabIndex = 39;
			this.btnNotizBemerkungplus.Text = "+";
			this.btnNotizBemerkungplus.Click += new System.EventHandler(this.btnNotizBemerkungplus_Click);
			// 
			// btnNotizDatumplus
			// 
			this.btnNotizDatumplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizDatumplus.Location = new System.Drawing.Point(600, 232);
			this.btnNotizDatumplus.Name = "btnNotizDatumplus";
			this.btnNotizDatumplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizDatumplus.TabIndex = 40;
			this.btnNotizDatumplus.Text = "+";
			this.btnNotizDatumplus.Click += new System.EventHandler(this.btnNotizDatumplus_Click);
			// 
			// prgBWarten
			// 
			this.prgBWarten.Location = new System.Drawing.Point(128, 264);
			this.prgBWarten.Name = "prgBWarten";
			this.prgBWarten.Size = new System.Drawing.Size(424, 24);
			this.prgBWarten.TabIndex = 41;
			this.prgBWarten.Visible = false;
			// 
			// dlgErsetzen
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(640, 336);
			this.Controls.Add(this.prgBWarten);
			this.Controls.Add(this.btnNotizDatumplus);
			this.Controls.Add(this.btnNotizBemerkungplus);
			this.Controls.Add(this.btnNotizStarsplus);
			this.Controls.Add(this.btnNotizKategorieplus);
			this.Controls.Add(this.chkBFuerAlle);
			this.Controls.Add(this.cmBKategorie);
			this.Controls.Add(this.btnNotizDatum);
			this.Controls.Add(this.btnNotizBemerkung);
			this.Controls.Add(this.btnNotizStars);
			this.Controls.Add(this.btnNotizKategorie);
			this.Controls.Add(this.lblbtnUebernahme);
			this.Controls.Add(this.btnUebernahmeFuerDiesen);
			this.Controls.Add(this.lblTitelNr);
			this.Controls.Add(this.txtBTitelNr);
			this.Controls.Add(this.lblDVDNr);
			this.Controls.Add(this.lblFilmtitel);
			this.Controls.Add(this.txtBDVDNr);
			this.Controls.Add(this.txtBFilmtitel);
			this.Controls.Add(this.lblErsatztext);
			this.Controls.Add(this.lblErsetzen);
			this.Controls.Add(this.btnAbbrechen);
			this.Controls.Add(this.btnUebernahmeFuerAlle);
			this.Controls.Add(this.txtBBemerkung);
			this.Controls.Add(this.txtBStars);
			this.Controls.Add(this.chkBDatum);
			this.Controls.Add(this.dTPDatum);
			this.Controls.Add(this.chkBBemerkung);
			this.Controls.Add(this.chkBStars);
			this.Controls.Add(this.chkBKategorie);
			this.Name = "dlgErsetzen";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Texte ersetzen durch:";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.dlgErsetzen_Closing);
			this.Load += new System.EventHandler(this.dlgErsetzen_Load);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnNotizKategorie_Click(object sender, System.EventArgs e) {
			int i = 3;
			// The first click saves the typed category in astrText[3] and shows the note; the next
			// click restores the saved text, so the entry's text is not lost by peeking at the
			// note.
			if (bNotizDavor[i]) {
				bNotizDavor[i] = false;
				astrText[i] = cmBKategorie.Text;
				cmBKategorie.Text = astrNotiz[i];
				btnNotizKategorie.Text = strDavor;
			} else {
				bNotizDavor[i] = true;
				cmBKategorie.Text = astrText[i];
				btnNotizKategorie.Text = strNotiz;
			}
		}

		private void btnNotizStars_Click(object sender, System.EventArgs e) {
			int i = 4;
			if (bNotizDavor[i]) {
				bNotizDavor[i] = false;
				astrText[i] = txtBStars.Text;
				txtBStars.Text = astrNotiz[i];
				btnNotizStars.Text = strDavor;
			} else {
				bNotizDavor[i] = true;
				txtBStars.Text = astrText[i];
				btnNotizStars.Text = strNotiz;
			}
		}

		private void btnNotizDatum_Click(object sender, System.EventArgs e) {
			int i = 5;
			if (bNotizDavor[i]) {
				bNotizDavor[i] = false;
				// The full date-time string is saved so the restore branch below can parse it
				// back.
				astrText[i] = dTPDatum.Value.ToString();
				try {
				    // A note that cannot be parsed into a date falls back to today.
				    dTPDatum.Value = Convert.ToDateTime(astrNotiz[i]);
				} catch {
				    dTPDatum.Value = DateTime.Today;
				}
				btnNotizDatum.Text = strDavor;
			} else {
				bNotizDavor[i] = true;
				try {
				    dTPDatum.Value = Convert.ToDateTime(astrText[i]);
				} catch {
				    dTPDatum.Value = DateTime.Today;
				}
				btnNotizDatum.Text = strNotiz;
			}
		}

		private void btnNotizBemerkung_Click(object sender, System.EventArgs e) {
			int i = 6;
			if (bNotizDavor[i]) {
				bNotizDavor[i] = false;
				astrText[i] = txtBBemerkung.Text;
				txtBBemerkung.Text = astrNotiz[i];
				btnNotizBemerkung.Text = strDavor;
			} else {
				bNotizDavor[i] = true;
				txtBBemerkung.Text = astrText[i];
				btnNotizBemerkung.Text = strNotiz;
			}
		}

		private void btnNotizKategorieplus_Click(object sender, System.EventArgs e) {
			// An empty field never overwrites the stored note.
			if (cmBKategorie.Text != "") astrNotiz[3] = cmBKategorie.Text;
		}

		private void btnNotizStarsplus_Click(object sender, System.EventArgs e) {
			if (txtBStars.Text != "") astrNotiz[4] = txtBStars.Text;
		}

		private void btnNotizBemerkungplus_Click(object sender, System.EventArgs e) {
			if (txtBBemerkung.Text != "") astrNotiz[6] = txtBBemerkung.Text;
		}

		private void btnNotizDatumplus_Click(object sender, System.EventArgs e) {
			// The date note is replaced unconditionally, since the picker always holds a value.
			astrNotiz[5] = dTPDatum.Value.ToShortDateString();
		}

	    private void TexteSetzen() {
			//Textinhalte in die Controls schreiben
			itemA = MF.listView.SelectedItems[nAusgewaehlt];
			astrText[0] = itemA.SubItems[0].Text;
			astrText[1] = itemA.SubItems[1].Text;
			astrText[2] = itemA.SubItems[2].Text;
			astrText[3] = itemA.SubItems[3].Text;
			astrText[4] = itemA.SubItems[4].Text;
			astrText[5] = itemA.SubItems[5].Text;
			astrText[6] = itemA.SubItems[6].Text;
			txtBFilmtitel.Text = astrText[0];
			txtBDVDNr.Text     = astrText[1];
			txtBTitelNr.Text   = astrText[2];
			// Unless "für gesamte Auswahl" is ticked, the checkboxes are cleared so nothing
			// carries over; with it ticked, the ticked fields keep the values typed for the
			// previous entry instead of being reloaded.
			if (! chkBFuerAlle.Checked) {
				chkBKategorie.Checked   = false;
				chkBStars.Checked       = false;
				chkBDatum.Checked       = false;
				chkBBemerkung.Checked   = false;
			}
			if (! chkBKategorie.Checked) cmBKategorie.Text   = astrText[3];
			if (! chkBStars.Checked)     txtBStars.Text      = astrText[4];
			// Same fallback to today when the column text is not a date.
			if (! chkBDatum.Checked) {
				try {
				    dTPDatum.Value = Convert.ToDateTime(astrText[5]);
				} catch {
				    dTPDatum.Value = DateTime.Today;
				}
			} if (! chkBBemerkung.Checked) txtBBemerkung.Text = astrText[6];
		}

		/// <summary>
		/// Setting None keeps the dialog open for the next entry, and after the last entry Cancel
		/// closes it (and only then, so that Closing sees the categories added on the way).
		/// </summary>
		private void btnUebernahmeFuerDiesen_Click(object sender, System.EventArgs e) {
			Uebernahme();
			nAusgewaehlt++;
			if (nAusgewaehlt >= nAuswahl) {
			    DialogResult = DialogResult.Cancel;
			    return;
			}
			TexteSetzen();
			DialogResult = DialogResult.None;
		}

		private void btnUebernahmeFuerAlle_Click(object sender, System.EventArgs e) {
			this.Cursor = Cursors.WaitCursor;
			prgBWarten.Visible = true;
			prgBWarten.Maximum = nAuswahl;
			prgBWarten.Step = 1;
			// Starts from the current index, so entries already taken over one by one are skipped;
			// for example, with 5 selected and 2 done singly, the loop runs for indices 2, 3 and
			// 4. TexteSetzen is not called, so the same field values go to every remaining entry.
			while (nAusgewaehlt < nAuswahl) {
				prgBWarten.PerformStep();
				Uebernahme();
				nAusgewaehlt++;
			}
			prgBWarten.Visible = false;
			this.Cursor = Cursors.Default;
			DialogResult = DialogResult.Cancel;
		}

		private void Uebernahme() {
			itemA = MF.listView.SelectedItems[nAusgewaehlt];
			// Only ticked fields are written; unticked columns stay untouched, and with nothing
			// ticked neither the entry nor the changed flag is touched.
			if (chkBKategorie.Checked) {
				itemA.SubItems[3].Text = cmBKategorie.Text;
				MF.bTELLELORChanged = true;
				// Runs once per entry, but the Contains check in KategorieEinlisten adds a new
				// category only the first time.
				KategorieEinlisten();
			}
			if (chkBStars.Checked) {
				itemA.SubItems[4].Text = txtBStars.Text;
				MF.bTELLELORChanged = true;
			}
			if (chkBDatum.Checked) {
				itemA.SubItems[5].Text = dTPDatum.Value.ToShortDateString();
				MF.bTELLELORChanged = true;
			}
			if (chkBBemerkung.Checked) {
				itemA.SubItems[6].Text = txtBBemerkung.Text;
				MF.bTELLELORChanged = true;
			}
		}

		private void KategorieEinlisten() {
			// Wenn die Kategorie noch nicht in der Liste steht, dann füge
			//  sie ein. (Wg. Neuaufbau der Kategorieauswahl in Themen)
			// Wenn keine von den in der Liste existierenden Kategorien übernommen
			//  wurde, dann wird die neue angehängt.
			if (cmBKategorie.Text != "" && 
				! cmBKategorie.Items.Contains(cmBKategorie.Text)) {
				// The added item also appears in the combo box's drop-down for the following
				// entries.
				cmBKategorie.Items.Add(cmBKategorie.Text);
				bKategorieListeGeaendert = true;
			}
		}
	}
}
