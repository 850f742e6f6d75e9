/*
 * Modal entry dialog that adds new rows to the main form's list view, edits its selected rows in
 * place, or appends copies of them, working on title, DVD number, title number, category, stars,
 * date and remark fields. The mode, column count and note count come from the caller, and field
 * lengths, the shared note array and the category list come from the Hauptform instance. Load
 * fills the fields with defaults (VorEingabe) or from the next selected row
 * (NaechstenEintragAendern). The accept buttons validate through Uebernehmen and then write back
 * through NachEingabe, NachAenderung or NachKopie, the last two advancing nAusgewaehlt across the
 * selection. Each field has a Notiz button that swaps between its text and a stored note, and a
 * "+" button that stores the text as that note; category list edits are pushed back to the main
 * form on Closing.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace TELLELOR {
	/// <summary>
	/// Zusammenfassung für dlgEingabe.
	/// </summary>
	public class dlgEingabe : Form {
		#region -----------------Deklarationen-----------------
		private System.Windows.Forms.Button btnAbbrechen;
		private System.Windows.Forms.Label lblStars;
		private System.Windows.Forms.TextBox txtBStars;
		private System.Windows.Forms.Label lblBemerkungen;
		private System.Windows.Forms.ComboBox cmBKategorie;
		private System.Windows.Forms.Label lblKategorie;
		private System.Windows.Forms.Button btnUebernehmen;
		private System.Windows.Forms.Button btnLoeschen;
		private System.Windows.Forms.Button btnEinlisten;
		private System.Windows.Forms.Button btnAuslisten;
		private System.Windows.Forms.DateTimePicker dTPDatum;
		private System.Windows.Forms.Button btnNotizKategorie;
		private System.Windows.Forms.Button btnNotizStars;
		private System.Windows.Forms.Button btnNotizBemerkung;
		private System.Windows.Forms.Button btnNotizDatum;
		private System.Windows.Forms.TextBox txtBDVDNr;
		private System.Windows.Forms.Label lblDVDNr;
		private System.Windows.Forms.Label lblTitelNr;
		private System.Windows.Forms.TextBox txtBTitelNr;
		private System.Windows.Forms.Button btnNotizDVDNr;
		private System.Windows.Forms.Button btnNotizTitelNr;
		private System.Windows.Forms.Button btnFreieDVDNr;
		private System.Windows.Forms.Button btnFreieTitelNr;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox txtBTitel;
		private System.Windows.Forms.Button btnNotizTitel;
		private System.Windows.Forms.TextBox txtBBemerkung;
		private System.Windows.Forms.Button btnNaechsteEingabe;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblFilmtitel;
		private System.Windows.Forms.Label lblDatum;
		private System.Windows.Forms.Label lblFreieDVDNr;
		private System.Windows.Forms.Label lblFreiTitelNr;

		/// <summary>
		/// Line break used to build the multi-line message box texts in Uebernehmen.
		/// </summary>
		private string NZ = "\n";
		/// <summary>
		/// Number of list-view columns read from or written to a row, counting the item text as
		/// column 0; the constructor replaces this default.
		/// </summary>
		private int AnzahlSpalten = 7;
		/// <summary>
		/// Sizes astrText and bNotizDavor; the constructor replaces this default with the caller's
		/// value.
		/// </summary>
		private int AnzahlNotizen = 9;
		/// <summary>
		/// Maximum digits in a DVD number; the constructor replaces this default with the main
		/// form's value.
		/// </summary>
		private int LaengeDVDNr = 4;
		/// <summary>
		/// Maximum digits in a title number; the constructor replaces this default with the main
		/// form's value.
		/// </summary>
		private int LaengeTitelNr = 3;
		/// <summary>
		/// Length limit for the title field; TexteUebergeben and the TextChanged handlers also
		/// apply it to the stars and remark fields.
		/// </summary>
		private int LTitelText = 60;
		private int LKategorieText = 40;
		/// <summary>
		/// Marker appended to copied titles; NaechstenEintragAendern also searches for it to strip
		/// the marker from a title that is already a copy.
		/// </summary>
		const string strKopietext = " >Kopie ";
		/// <summary>
		/// Room reserved for the marker plus a two-digit number: " &gt;Kopie " is 8 characters and
		/// the padded number adds 2, giving 10.
		/// </summary>
		const int LKopieText = 10;
		/// <summary>
		/// Title as loaded into the field; Uebernehmen compares against it to detect whether the
		/// user changed the title.
		/// </summary>
		private string strAlterFilmtitel = "";
		private string strNotiz = "Notiz";
		private string strDavor = "Davor"; 
		/// <summary>
		/// Working texts for the row: indices 0-6 are the columns, and index i also holds a field's
		/// own text while its Notiz toggle shows the note.
		/// </summary>
		private string[] astrText;
		/// <summary>
		/// Same array object as MF.astrNotiz, so the "+" buttons change the main form's stored
		/// notes directly.
		/// </summary>
		private string[] astrNotiz;
		/// <summary>
		/// Per-field toggle state: true means the field shows its own text and the next Notiz click
		/// shows the note.
		/// </summary>
		private bool[] bNotizDavor;
		private System.Windows.Forms.ProgressBar prgBWarten;
		private System.Windows.Forms.Button btnNotizTitelplus;
		private System.Windows.Forms.Button btnNotizDatumplus;
		private System.Windows.Forms.Button btnNotizKategorieplus;
		private System.Windows.Forms.Button btnNotizStarsplus;
		private System.Windows.Forms.Button btnNotizBemerkungplus;
		private System.Windows.Forms.Button btnNotizDVDNrplus;
		private System.Windows.Forms.Button btnNotizTitelNrplus;
		/// <summary>
		/// Set once the user chose to keep a duplicate title, which suppresses the question until
		/// the title text changes again.
		/// </summary>
		private bool bFilmTitelOk;
		private bool bFilmTitelGeaendert;
		/// <summary>
		/// Same role as bFilmTitelOk for the DVD number; txtBDVDNr_TextChanged resets it.
		/// </summary>
		private bool bDVDNrOk;
		/// <summary>
		/// When true, Closing copies the combo box items back into the main form's category list.
		/// </summary>
		private bool bKategorieListeGeaendert;
		private int iNaechsteFreieDVDNr = 1;
		private int iNaechsteFreieTitelNr = 1;
		/// <summary>
		/// Results cached from the main form: highest DVD number and its title number, next free
		/// DVD number and title number, and the DVD and free title number from
		/// NaechsteFreieTitelNr.
		/// </summary>
		private int nHoeDVDNr;
		private int nHoeTitNr=1;
		private int nNfrDVDNr;
		private int nNfrTitNr=1;
		private int nADVDNr;
		private int nAfrTitNr=1;
		/// <summary>
		/// Same list object as MF.Kategorie; the constructor loads the combo box from it.
		/// </summary>
		private System.Collections.ArrayList Kategorie;
		private Hauptform MF;
		private int nModus;								//0-Neu;1-Aendern;2-Kopie																
		private bool bNaechsteEingabe;
		/// <summary>
		/// Number of rows selected in the main list when the dialog loaded; modes 1 and 2 process
		/// this many rows.
		/// </summary>
		private int nAuswahl;
		/// <summary>
		/// Index into MF.listView.SelectedItems of the row being edited or copied; NachAenderung
		/// and NachKopie increment it.
		/// </summary>
		private int nAusgewaehlt;
		/// <summary>
		/// Copy number from the main form for the current copy, capped at 99 so it fits the
		/// two-digit slot.
		/// </summary>
		private int nKopieNr;
		private bool bModus12;
		/// <summary>
		/// Row most recently added by NachEingabe or NachKopie; itemA is the selected row being
		/// read or overwritten.
		/// </summary>
		private ListViewItem item;
		private ListViewItem itemA;
		#endregion

		/// <summary>
		/// Modus is 0 for new, 1 for edit, 2 for copy; Sp is the column count and LN the number of
		/// note slots.
		/// </summary>
		public dlgEingabe(int Modus, int Sp, int LN, Hauptform obj) {
			//#####################################################################################
			// Konstruktor
			//#####################################################################################
			InitializeComponent();
			MF = obj;
			nModus = Modus;																			//0-Neu;1-Aendern;2-Kopie
			AnzahlSpalten = Sp;
			AnzahlNotizen = LN;
			LaengeDVDNr = MF.LaengeDVDNr;
			LaengeTitelNr = MF.LaengeTitelNr;
			LTitelText = MF.LTitelText;
			LKategorieText = MF.LKategorieText;
			// astrText is sized by LN, so every astrText index the dialog writes must be below LN.
			astrText = new string[AnzahlNotizen];
			astrNotiz = MF.astrNotiz;		
			bNotizDavor = new bool[AnzahlNotizen];
			Kategorie = MF.Kategorie;
			// Replaces the designer's sample categories with the main form's list; the combo box
			// is sorted, so the items show alphabetically whatever their order in the list.
			string[] astr = new string[Kategorie.Count];
			Kategorie.CopyTo(astr);
			cmBKategorie.Items.Clear();
			cmBKategorie.Items.AddRange(astr);

			// Disabled by default; only new and copy modes re-enable it below. Edit mode hides it
			// and locks both number fields and their helper buttons, so the row's numbers cannot
			// change.
			btnNaechsteEingabe.Enabled = false;					
			switch (nModus) {												//0-Neu;1-Aendern;2-Kopie
				case 0:
					Text = "TELLELOR    Neuer Eintrag";
					txtBDVDNr.Enabled = true;
					txtBTitelNr.Enabled = true;	
					btnNaechsteEingabe.Enabled = true;		
					break;			
				case 1:
					Text = "TELLELOR    Eintrag ändern";
					txtBDVDNr.Enabled = false;
					txtBTitelNr.Enabled = false;
					btnFreieDVDNr.Enabled = false;
					btnFreieTitelNr.Enabled = false;
					btnNotizDVDNr.Enabled = false;
					btnNotizTitelNr.Enabled = false;	
					btnNaechsteEingabe.Visible = false;
					break;		
				case 2:
					Text = "TELLELOR    Eintrag kopieren";
					txtBDVDNr.Enabled = true;
					txtBTitelNr.Enabled = true;
					btnNaechsteEingabe.Enabled = true;	
					// In copy mode this button becomes "Auswahl" and copies every remaining
					// selected row in one run.
					btnNaechsteEingabe.Text = "Auswahl";		
					break;		
			}
			bKategorieListeGeaendert = false;
		}

		private void dlgEingabe_Load(object sender, System.EventArgs e) {
			//#####################################################################################
			nAuswahl = MF.listView.SelectedItems.Count;
			nAusgewaehlt = 0;
			bModus12 = nModus == 1 || nModus == 2;
			// Edit or copy with nothing selected ends the dialog at once with Cancel before any
			// field is filled.
			if (bModus12 && nAuswahl == 0) {			//kein Eintrag ausgewählt
				DialogResult = DialogResult.Cancel;
				return;
			}
			DialogResult = DialogResult.None;
			nKopieNr = 0;
			// Every field starts by showing its own text, so the first Notiz click switches to the
			// note.
			for (int i=0; i < AnzahlNotizen; i++) {
				bNotizDavor[i] = true;
			}
			btnNotizTitel.Text = strNotiz;
			btnNotizDVDNr.Text = strNotiz;
			btnNotizTitelNr.Text = strNotiz;
			btnNotizKategorie.Text = strNotiz;
			btnNotizDatum.Text = strNotiz;
			btnNotizStars.Text = strNotiz;
			btnNotizBemerkung.Text = strNotiz;
			// Shows the initial counters of 1; VorEingabe or the copy path overwrite these
			// captions with the real free numbers.
			btnFreieDVDNr.Text = iNaechsteFreieDVDNr.ToString();
			btnFreieTitelNr.Text = iNaechsteFreieTitelNr.ToString();
			bKategorieListeGeaendert = false;
			txtBTitel.Focus();
			if (nModus == 0) {												//Neu
				btnNaechsteEingabe.Enabled = true;					
				// New mode fills the default values; a false result cancels the dialog.
				if (VorEingabe()) {	
					DialogResult = DialogResult.None;
				}											
				else {
					DialogResult = DialogResult.Cancel;
				}
			}
			if (bModus12) {														//Aendern oder Kopieren
				// Kept disabled while the first selected row loads; only copy mode turns it back
				// on afterwards.
				btnNaechsteEingabe.Enabled = false;
				if (NaechstenEintragAendern()) {
					DialogResult = DialogResult.None;
				}
				else {
					DialogResult = DialogResult.Cancel;
				}
			}
			if (nModus == 2) {
				btnNaechsteEingabe.Enabled = true;
			}
		}

		private void dlgEingabe_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
			//#####################################################################################
			if (bKategorieListeGeaendert) {
				// Replaces the contents of the main form's list in place rather than assigning a
				// new list, so every holder of that object sees the change; the main form then
				// checks the categories and marks its data as changed.
				string[] astr = new string[cmBKategorie.Items.Count];
				cmBKategorie.Items.CopyTo(astr, 0);
				MF.Kategorie.Clear();
				MF.Kategorie.AddRange(astr);
				MF.PruefeKategorien();
				MF.bTELLELORChanged = true;
			}
		}
		protected override void Dispose( bool disposing ) {
			//#####################################################################################
			if( disposing ) {
				if(components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		/// <summary>
		/// Builds the fixed-size layout, attaches the TextChanged and Click handlers, and hooks
		/// Load and Closing.
		/// </summary>
		private void InitializeComponent() {
			//#####################################################################################
			this.components = new System.ComponentModel.Container();
			this.btnAbbrechen = new System.Windows.Forms.Button();
			this.txtBTitel = new System.Windows.Forms.TextBox();
			this.lblFilmtitel = new System.Windows.Forms.Label();
			this.txtBDVDNr = new System.Windows.Forms.TextBox();
			this.lblDVDNr = new System.Windows.Forms.Label();
			this.lblStars = new System.Windows.Forms.Label();
			this.txtBStars = new System.Windows.Forms.TextBox();
			this.lblBemerkungen = new System.Windows.Forms.Label();
			this.txtBBemerkung = new System.Windows.Forms.TextBox();
			this.cmBKategorie = new System.Windows.Forms.ComboBox();
			this.lblKategorie = new System.Windows.Forms.Label();
			this.btnUebernehmen = new System.Windows.Forms.Button();
			this.btnLoeschen = new System.Windows.Forms.Button();
			this.lblDatum = new System.Windows.Forms.Label();
			this.btnEinlisten = new System.Windows.Forms.Button();
			this.btnAuslisten = new System.Windows.Forms.Button();
			this.dTPDatum = new System.Windows.Forms.DateTimePicker();
			this.btnNotizTitel = new System.Windows.Forms.Button();
			this.btnNotizKategorie = new System.Windows.Forms.Button();
			this.btnNotizStars = new System.Windows.Forms.Button();
			this.btnNotizBemerkung = new System.Windows.Forms.Button();
			this.btnNotizDatum = new System.Windows.Forms.Button();
			this.lblTitelNr = new System.Windows.Forms.Label();
			this.txtBTitelNr = new System.Windows.Forms.TextBox();
			this.btnNotizDVDNr = new System.Windows.Forms.Button();
			this.btnNotizTitelNr = new System.Windows.Forms.Button();
			this.btnFreieDVDNr = new System.Windows.Forms.Button();
			this.lblFreieDVDNr = new System.Windows.Forms.Label();
			this.lblFreiTitelNr = new System.Windows.Forms.Label();
			this.btnFreieTitelNr = new System.Windows.Forms.Button();
			this.btnNaechsteEingabe = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.prgBWarten = new System.Windows.Forms.ProgressBar();
			this.btnNotizTitelplus = new System.Windows.Forms.Button();
			this.btnNotizDatumplus = new System.Windows.Forms.Button();
			this.btnNotizKategorieplus = new System.Windows.Forms.Button();
			this.btnNotizStarsplus = new System.Windows.Forms.Button();
			this.btnNotizBemerkungplus = new System.Windows.Forms.Button();
			this.btnNotizDVDNrplus = new System.Windows.Forms.Button();
			this.btnNotizTitelNrplus = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnAbbrechen
			// 
			this.btnAbbrechen.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnAbbrechen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAbbrechen.Location = new System.Drawing.Point(518, 256);
			this.btnAbbrechen.Name = "btnAbbrechen";
			this.btnAbbrechen.Size = new System.Drawing.Size(120, 32);
			this.btnAbbrechen.TabIndex = 13;
			this.btnAbbrechen.Text = "&Abbrechen";
			this.toolTip1.SetToolTip(this.btnAbbrechen, "Abbruch der Eingabe");
			// 
			// txtBTitel
			// 
			this.txtBTitel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBTitel.Location = new System.Drawing.Point(8, 24);
			this.txtBTitel.Name = "txtBTitel";
			this.txtBTitel.Size = new System.Drawing.Size(576, 27);
			this.txtBTitel.TabIndex = 1;
			this.txtBTitel.Text = "";
			this.txtBTitel.WordWrap = false;
			this.txtBTitel.TextChanged += new System.EventHandler(this.txtBFilmtitel_TextChanged);
			// 
			// lblFilmtitel
			// 
			this.lblFilmtitel.Location = new System.Drawing.Point(8, 8);
			this.lblFilmtitel.Name = "lblFilmtitel";
			this.lblFilmtitel.Size = new System.Drawing.Size(64, 16);
			this.lblFilmtitel.TabIndex = 0;
			this.lblFilmtitel.Text = "Titel";
			// 
			// txtBDVDNr
			// 
			this.txtBDVDNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBDVDNr.Location = new System.Drawing.Point(8, 72);
			this.txtBDVDNr.Name = "txtBDVDNr";
			this.txtBDVDNr.Size = new System.Drawing.Size(80, 27);
			this.txtBDVDNr.TabIndex = 11;
			this.txtBDVDNr.Text = "9999";
			this.txtBDVDNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtBDVDNr.WordWrap = false;
			this.txtBDVDNr.TextChanged += new System.EventHandler(this.txtBDVDNr_TextChanged);
			// 
			// lblDVDNr
			// 
			this.lblDVDNr.Location = new System.Drawing.Point(8, 56);
			this.lblDVDNr.Name = "lblDVDNr";
			this.lblDVDNr.Size = new System.Drawing.Size(80, 16);
			this.lblDVDNr.TabIndex = 10;
			this.lblDVDNr.Text = "DVD-Nr.";
			// 
			// lblStars
			// 
			this.lblStars.Location = new System.Drawing.Point(8, 152);
			this.lblStars.Name = "lblStars";
			this.lblStars.Size = new System.Drawing.Size(64, 16);
			this.lblStars.TabIndex = 4;
			this.lblStars.Text = "Stars";
			// 
			// txtBStars
			// 
			this.txtBStars.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBStars.Location = new System.Drawing.Point(8, 168);
			this.txtBStars.Name = "txtBStars";
			this.txtBStars.Size = new System.Drawing.Size(576, 27);
			this.txtBStars.TabIndex = 5;
			this.txtBStars.Text = "";
			this.txtBStars.WordWrap = false;
			this.txtBStars.TextChanged += new System.EventHandler(this.txtBStars_TextChanged);
			// 
			// lblBemerkungen
			// 
			this.lblBemerkungen.Location = new System.Drawing.Point(8, 200);
			this.lblBemerkungen.Name = "lblBemerkungen";
			this.lblBemerkungen.Size = new System.Drawing.Size(88, 16);
			this.lblBemerkungen.TabIndex = 6;
			this.lblBemerkungen.Text = "Bemerkung";
			// 
			// txtBBemerkung
			// 
			this.txtBBemerkung.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBBemerkung.Location = new System.Drawing.Point(8, 216);
			this.txtBBemerkung.Name = "txtBBemerkung";
			this.txtBBemerkung.Size = new System.Drawing.Size(576, 27);
			this.txtBBemerkung.TabIndex = 7;
			this.txtBBemerkung.Text = "";
			this.txtBBemerkung.WordWrap = false;
			this.txtBBemerkung.TextChanged += new System.EventHandler(this.txtBBemerkungen_TextChanged);
			// 
			// cmBKategorie
			// 
			this.cmBKategorie.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.cmBKategorie.Items.AddRange(new object[] {
															   "Bienzle",
															   "Dokumentation",
															   "James Bond",
															   "Krimi",
															   "Missfits",
															   "Ohnsorg Theater",
															   "Tatort"});
			this.cmBKategorie.Location = new System.Drawing.Point(8, 120);
			this.cmBKategorie.Name = "cmBKategorie";
			this.cmBKategorie.Size = new System.Drawing.Size(424, 28);
			this.cmBKategorie.Sorted = true;
			this.cmBKategorie.TabIndex = 3;
			this.toolTip1.SetToolTip(this.cmBKategorie, "Kategorienliste");
			this.cmBKategorie.TextChanged += new System.EventHandler(this.cmBKategorie_TextChanged);
			// 
			// lblKategorie
			// 
			this.lblKategorie.Location = new System.Drawing.Point(8, 104);
			this.lblKategorie.Name = "lblKategorie";
			this.lblKategorie.Size = new System.Drawing.Size(72, 16);
			this.lblKategorie.TabIndex = 2;
			this.lblKategorie.Text = "Kategorie";
			// 
			// btnUebernehmen
			// 
			this.btnUebernehmen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnUebernehmen.Location = new System.Drawing.Point(178, 256);
			this.btnUebernehmen.Name = "btnUebernehmen";
			this.btnUebernehmen.Size = new System.Drawing.Size(120, 32);
			this.btnUebernehmen.TabIndex = 12;
			this.btnUebernehmen.Text = "ü&bernehmen";
			this.toolTip1.SetToolTip(this.btnUebernehmen, "Übernahme der Daten");
			this.btnUebernehmen.Click += new System.EventHandler(this.btnUebernehmen_Click);
			// 
			// btnLoeschen
			// 
			this.btnLoeschen.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLoeschen.Location = new System.Drawing.Point(8, 256);
			this.btnLoeschen.Name = "btnLoeschen";
			this.btnLoeschen.Size = new System.Drawing.Size(120, 32);
			this.btnLoeschen.TabIndex = 14;
			this.btnLoeschen.Text = "Alles &löschen";
			this.toolTip1.SetToolTip(this.btnLoeschen, "Löschen der Eingabefelder");
			this.btnLoeschen.Click += new System.EventHandler(this.btnLoeschen_Click);
			// 
			// lblDatum
			// 
			this.lblDatum.Location = new System.Drawing.Point(464, 56);
			this.lblDatum.Name = "lblDatum";
			this.lblDatum.Size = new System.Drawing.Size(48, 16);
			this.lblDatum.TabIndex = 8;
			this.lblDatum.Text = "Datum";
			this.lblDatum.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// btnEinlisten
			// 
			this.btnEinlisten.Location = new System.Drawing.Point(440, 120);
			this.btnEinlisten.Name = "btnEinlisten";
			this.btnEinlisten.Size = new System.Drawing.Size(72, 27);
			this.btnEinlisten.TabIndex = 15;
			this.btnEinlisten.Text = "Einlisten";
			this.btnEinlisten.Click += new System.EventHandler(this.btnEinlisten_Click);
			// 
			// btnAuslisten
			// 
			this.btnAuslisten.Location = new System.Drawing.Point(512, 120);
			this.btnAuslisten.Name = "btnAuslisten";
			this.btnAuslisten.Size = new System.Drawing.Size(72, 27);
			this.btnAuslisten.TabIndex = 16;
			this.btnAuslisten.Text = "Auslisten";
			this.btnAuslisten.Click += new System.EventHandler(this.btnAuslisten_Click);
			// 
			// dTPDatum
			// 
			this.dTPDatum.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.dTPDatum.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dTPDatum.Location = new System.Drawing.Point(464, 72);
			this.dTPDatum.Name = "dTPDatum";
			this.dTPDatum.Size = new System.Drawing.Size(120, 27);
			this.dTPDatum.TabIndex = 17;
			this.dTPDatum.Value = new System.DateTime(2007, 4, 2, 0, 0, 0, 0);
			// 
			// btnNotizTitel
			// 
			this.btnNotizTitel.Location = new System.Drawing.Point(592, 24);
			this.btnNotizTitel.Name = "btnNotizTitel";
			this.btnNotizTitel.Size = new System.Drawing.Size(56, 27);
			this.btnNotizTitel.TabIndex = 18;
			this.btnNotizTitel.Text = "Notiz";
			this.btnNotizTitel.Click += new System.EventHandler(this.btnNotizFilmtitel_Click);
			// 
			// btnNotizKategorie
			// 
			this.btnNotizKategorie.Location = new System.Drawing.Point(592, 120);
			this.btnNotizKategorie.Name = "btnNotizKategorie";
			this.btnNotizKategorie.Size = new System.Drawing.Size(56, 27);
			this.btnNotizKategorie.TabIndex = 19;
			this.btnNotizKategorie.Text = "Notiz";
			this.btnNotizKategorie.Click += new System.EventHandler(this.btnNotizKategorie_Click);
			// 
			// btnNotizStars
			// 
			this.btnNotizStars.Location = new System.Drawing.Point(592, 168);
			this.btnNotizStars.Name = "btnNotizStars";
			this.btnNotizStars.Size = new System.Drawing.Size(56, 27);
			this.btnNotizStars.TabIndex = 20;
			this.btnNotizStars.Text = "Notiz";
			this.btnNotizStars.Click += new System.EventHandler(this.btnNotizStars_Click);
			// 
			// btnNotizBemerkung
			// 
			this.btnNotizBemerkung.Location = new System.Drawing.Point(592, 216);
			this.btnNotizBemerkung.Name = "btnNotizBemerkung";
			this.btnNotizBemerkung.Size = new System.Drawing.Size(56, 27);
			this.btnNotizBemerkung.TabIndex = 21;
			this.btnNotizBemerkung.Text = "Notiz";
			this.btnNotizBemerkung.Click += new System.EventHandler(this.btnNotizBemerkung_Click);
			// 
			// btnNotizDatum
			// 
			this.btnNotizDatum.Location = new System.Drawing.Point(592, 72);
			this.btnNotizDatum.Name = "btnNotizDatum";
			this.btnNotizDatum.Size = new System.Drawing.Size(56, 27);
			this.btnNotizDatum.TabIndex = 22;
			this.btnNotizDatum.Text = "Notiz";
			this.btnNotizDatum.Click += new System.EventHandler(this.btnNotizDatum_Click);
			// 
			// lblTitelNr
			// 
			this.lblTitelNr.Location = new System.Drawing.Point(248, 56);
			this.lblTitelNr.Name = "lblTitelNr";
			this.lblTitelNr.Size = new System.Drawing.Size(56, 16);
			this.lblTitelNr.TabIndex = 23;
			this.lblTitelNr.Text = "Titel-Nr.";
			// 
			// txtBTitelNr
			// 
			this.txtBTitelNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.txtBTitelNr.Location = new System.Drawing.Point(264, 72);
			this.txtBTitelNr.Name = "txtBTitelNr";
			this.txtBTitelNr.Size = new System.Drawing.Size(32, 27);
			this.txtBTitelNr.TabIndex = 24;
			this.txtBTitelNr.Text = "1";
			this.txtBTitelNr.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.txtBTitelNr.WordWrap = false;
			this.txtBTitelNr.TextChanged += new System.EventHandler(this.txtBTitelNr_TextChanged);
			// 
			// btnNotizDVDNr
			// 
			this.btnNotizDVDNr.Location = new System.Drawing.Point(152, 72);
			this.btnNotizDVDNr.Name = "btnNotizDVDNr";
			this.btnNotizDVDNr.Size = new System.Drawing.Size(56, 27);
			this.btnNotizDVDNr.TabIndex = 25;
			this.btnNotizDVDNr.Text = "Notiz";
			this.btnNotizDVDNr.Click += new System.EventHandler(this.btnNotizDVDNr_Click);
			// 
			// btnNotizTitelNr
			// 
			this.btnNotizTitelNr.Location = new System.Drawing.Point(352, 72);
			this.btnNotizTitelNr.Name = "btnNotizTitelNr";
			this.btnNotizTitelNr.Size = new System.Drawing.Size(56, 27);
			this.btnNotizTitelNr.TabIndex = 26;
			this.btnNotizTitelNr.Text = "Notiz";
			this.btnNotizTitelNr.Click += new System.EventHandler(this.btnNotizTitelNr_Click);
			// 
			// btnFreieDVDNr
			// 
			this.btnFreieDVDNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnFreieDVDNr.Location = new System.Drawing.Point(96, 72);
			this.btnFreieDVDNr.Name = "btnFreieDVDNr";
			this.btnFreieDVDNr.Size = new System.Drawing.Size(48, 27);
			this.btnFreieDVDNr.TabIndex = 27;
			this.btnFreieDVDNr.Text = "0001";
			this.btnFreieDVDNr.Click += new System.EventHandler(this.btnFreieDVDNr_Click);
			// 
			// lblFreieDVDNr
			// 
			this.lblFreieDVDNr.Location = new System.Drawing.Point(96, 56);
			this.lblFreieDVDNr.Name = "lblFreieDVDNr";
			this.lblFreieDVDNr.Size = new System.Drawing.Size(48, 16);
			this.lblFreieDVDNr.TabIndex = 28;
			this.lblFreieDVDNr.Text = "Frei";
			this.lblFreieDVDNr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblFreiTitelNr
			// 
			this.lblFreiTitelNr.Location = new System.Drawing.Point(308, 56);
			this.lblFreiTitelNr.Name = "lblFreiTitelNr";
			this.lblFreiTitelNr.Size = new System.Drawing.Size(32, 16);
			this.lblFreiTitelNr.TabIndex = 31;
			this.lblFreiTitelNr.Text = "Frei";
			this.lblFreiTitelNr.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// btnFreieTitelNr
			// 
			this.btnFreieTitelNr.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnFreieTitelNr.Location = new System.Drawing.Point(304, 72);
			this.btnFreieTitelNr.Name = "btnFreieTitelNr";
			this.btnFreieTitelNr.Size = new System.Drawing.Size(40, 27);
			this.btnFreieTitelNr.TabIndex = 30;
			this.btnFreieTitelNr.Text = "001";
			this.btnFreieTitelNr.Click += new System.EventHandler(this.btnFreieTitelNr_Click);
			// 
			// btnNaechsteEingabe
			// 
			this.btnNaechsteEingabe.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNaechsteEingabe.Location = new System.Drawing.Point(348, 256);
			this.btnNaechsteEingabe.Name = "btnNaechsteEingabe";
			this.btnNaechsteEingabe.Size = new System.Drawing.Size(120, 32);
			this.btnNaechsteEingabe.TabIndex = 32;
			this.btnNaechsteEingabe.Text = "ok + &nächster";
			this.toolTip1.SetToolTip(this.btnNaechsteEingabe, "Übernahme der Eingabe in die Liste.\nAnschließend wird die nächste Eingabe gestartet. ");
			this.btnNaechsteEingabe.Click += new System.EventHandler(this.btnNaechsteEingabe_Click);
			// 
			// prgBWarten
			// 
			this.prgBWarten.Location = new System.Drawing.Point(88, 192);
			this.prgBWarten.Name = "prgBWarten";
			this.prgBWarten.Size = new System.Drawing.Size(424, 24);
			this.prgBWarten.TabIndex = 33;
			this.prgBWarten.Visible = false;
			// 
			// btnNotizTitelplus
			// 
			this.btnNotizTitelplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizTitelplus.Location = new System.Drawing.Point(648, 24);
			this.btnNotizTitelplus.Name = "btnNotizTitelplus";
			this.btnNotizTitelplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizTitelplus.TabIndex = 34;
			this.btnNotizTitelplus.Text = "+";
			this.btnNotizTitelplus.Click += new System.EventHandler(this.btnNotizTitelplus_Click);
			// 
			// btnNotizDatumplus
			// 
			this.btnNotizDatumplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizDatumplus.Location = new System.Drawing.Point(648, 72);
			this.btnNotizDatumplus.Name = "btnNotizDatumplus";
			this.btnNotizDatumplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizDatumplus.TabIndex = 35;
			this.btnNotizDatumplus.Text = "+";
			this.btnNotizDatumplus.Click += new System.EventHandler(this.btnNotizDatumplus_Click);
			// 
			// btnNotizKategorieplus
			// 
			this.btnNotizKategorieplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizKategorieplus.Location = new System.Drawing.Point(648, 120);
			this.btnNotizKategorieplus.Name = "btnNotizKategorieplus";
			this.btnNotizKategorieplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizKategorieplus.TabIndex = 36;
			this.btnNotizKategorieplus.Text = "+";
			this.btnNotizKategorieplus.Click += new System.EventHandler(this.btnNotizKategorieplus_Click);
			// 
			// btnNotizStarsplus
			// 
			this.btnNotizStarsplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizStarsplus.Location = new System.Drawing.Point(648, 168);
			this.btnNotizStarsplus.Name = "btnNotizStarsplus";
			this.btnNotizStarsplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizStarsplus.TabIndex = 37;
			this.btnNotizStarsplus.Text = "+";
			this.btnNotizStarsplus.Click += new System.EventHandler(this.btnNotizStarsplus_Click);
			// 
			// btnNotizBemerkungplus
			// 
			this.btnNotizBemerkungplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizBemerkungplus.Location = new System.Drawing.Point(648, 216);
			this.btnNotizBemerkungplus.Name = "btnNotizBemerkungplus";
			this.btnNotizBemerkungplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizBemerkungplus.TabIndex = 38;
			this.btnNotizBemerkungplus.Text = "+";
			this.btnNotizBemerkungplus.Click += new System.EventHandler(this.btnNotizBemerkungplus_Click);
			// 
			// btnNotizDVDNrplus
			// 
			this.btnNotizDVDNrplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizDVDNrplus.Location = new System.Drawing.Point(208, 72);
			this.btnNotizDVDNrplus.Name = "btnNotizDVDNrplus";
			this.btnNotizDVDNrplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizDVDNrplus.TabIndex = 39;
			this.btnNotizDVDNrplus.Text = "+";
			this.btnNotizDVDNrplus.Click += new System.EventHandler(this.btnNotizDVDNrplus_Click);
			// 
			// btnNotizTitelNrplus
			// 
			this.btnNotizTitelNrplus.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnNotizTitelNrplus.Location = new System.Drawing.Point(408, 72);
			this.btnNotizTitelNrplus.Name = "btnNotizTitelNrplus";
			this.btnNotizTitelNrplus.Size = new System.Drawing.Size(24, 27);
			this.btnNotizTitelNrplus.TabIndex = 40;
			this.btnNotizTitelNrplus.Text = "+";
			this.btnNotizTitelNrplus.Click += new System.EventHandler(this.btnNotizTitelNrplus_Click);
			// 
			// dlgEingabe
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(682, 298);
			this.Controls.Add(this.btnNotizTitelNrplus);
			this.Controls.Add(this.btnNotizDVDNrplus);
			this.Controls.Add(this.btnNotizBemerkungplus);
			this.Controls.Add(this.btnNotizStarsplus);
			this.Controls.Add(this.btnNotizKategorieplus);
			this.Controls.Add(this.btnNotizDatumplus);
			this.Controls.Add(this.btnNotizTitelplus);
			this.Controls.Add(this.prgBWarten);
			this.Controls.Add(this.btnNaechsteEingabe);
			this.Controls.Add(this.btnFreieTitelNr);
			this.Controls.Add(this.lblFreieDVDNr);
			this.Controls.Add(this.btnFreieDVDNr);
			this.Controls.Add(this.btnNotizTitelNr);
			this.Controls.Add(this.btnNotizDVDNr);
			this.Controls.Add(this.lblTitelNr);
			this.Controls.Add(this.txtBTitelNr);
			this.Controls.Add(this.btnNotizDatum);
			this.Controls.Add(this.btnNotizBemerkung);
			this.Controls.Add(this.btnNotizStars);
			this.Controls.Add(this.btnNotizKategorie);
			this.Controls.Add(this.btnNotizTitel);
			this.Controls.Add(this.dTPDatum);
			this.Controls.Add(this.btnAuslisten);
			this.Controls.Add(this.btnEinlisten);
			this.Controls.Add(this.lblDatum);
			this.Controls.Add(this.btnLoeschen);
			this.Controls.Add(this.btnUebernehmen);
			this.Controls.Add(this.lblKategorie);
			this.Controls.Add(this.cmBKategorie);
			this.Controls.Add(this.lblBemerkungen);
			this.Controls.Add(this.txtBBemerkung);
			this.Controls.Add(this.lblStars);
			this.Controls.Add(this.txtBStars);
			this.Controls.Add(this.lblDVDNr);
			this.Controls.Add(this.txtBDVDNr);
			this.Controls.Add(this.lblFilmtitel);
			this.Controls.Add(this.txtBTitel);
			this.Controls.Add(this.btnAbbrechen);
			this.Controls.Add(this.lblFreiTitelNr);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "dlgEingabe";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TELLELOR-Eingabe";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.dlgEingabe_Closing);
			this.Load += new System.EventHandler(this.dlgEingabe_Load);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Returns false outside new mode, so callers close the dialog.
		/// </summary>
		private bool VorEingabe() {
			//#####################################################################################
			//#####################################################################################
			if (nModus == 0) {
				// Queries the main form first so nHoeDVDNr and nHoeTitNr are current before the
				// defaults are built.
				HoechsteDVDNr();
				astrText[0] = "";
				// The suggested DVD number is the highest plus one, e.g. 42 becomes "43", and the
				// title number starts at 1.
				astrText[1] = Convert.ToString(nHoeDVDNr + 1);
				astrText[2] = Convert.ToString(1);
				astrText[3] = "";
				astrText[4] = "";
				// The date is held as a short date string and converted back below; if conversion
				// fails, the picker falls back to today.
				astrText[5] = System.DateTime.Today.ToShortDateString();
				astrText[6] = "";
				astrText[7] = nHoeDVDNr.ToString();
				astrText[8] = nHoeTitNr.ToString();

				// Fetches the next free DVD number and the title number the main form reports with
				// it, and shows both on the Frei buttons that btnFreieDVDNr_Click and
				// btnFreieTitelNr_Click copy from.
				NaechsteFreieDVDNr();
				astrText[9] = nNfrDVDNr.ToString();		 
				btnFreieDVDNr.Text = nNfrDVDNr.ToString();	
				btnFreieTitelNr.Text = nNfrTitNr.ToString();	

				// Asks for the next free title number on that free DVD; the result is cached in
				// nADVDNr and nAfrTitNr.
				NaechsteFreieTitelNr(nNfrDVDNr);
				astrText[10] = nADVDNr.ToString();
				astrText[11] = nAfrTitNr.ToString();

				txtBTitel.Text = astrText[0];			
				txtBDVDNr.Text  = astrText[1];
				txtBTitelNr.Text = astrText[2]; 
				cmBKategorie.Text  = astrText[3];
				txtBStars.Text = astrText[4];
				try {
					dTPDatum.Value = Convert.ToDateTime(astrText[5]);
				}
				catch {
					dTPDatum.Value = System.DateTime.Today;
				}
				txtBBemerkung.Text  = astrText[6];				
				bNaechsteEingabe = true;
				// Records the freshly filled title as the baseline, so Uebernehmen treats it as
				// unchanged until the user edits it.
				strAlterFilmtitel = txtBTitel.Text;
				bFilmTitelGeaendert = false;
				txtBTitel.Focus();
				return true;
			}
			return false;
		}
		
		private bool NaechstenEintragAendern () {
			//#####################################################################################
			if (bModus12) {
				//----------------Aendern oder Kopieren-------------------------
				if (nAuswahl == 0) {									//Kein Eintrag markiert
					DialogResult = DialogResult.Cancel;					
					return false;
				}
				DialogResult = DialogResult.None;
				txtBTitel.Focus();
				// Once nAusgewaehlt reaches the selection count, no rows remain; this returns
				// false and sets Cancel so the dialog closes.
				if (nAuswahl - nAusgewaehlt < 1) {					//Markiert abgearbeitet
					bNaechsteEingabe = false;
					DialogResult = DialogResult.Cancel;
					return false;
				}
				bNaechsteEingabe = true;
				DialogResult = DialogResult.None;
				// Reads the row at the current position in the selection; NachAenderung and
				// NachKopie advance the position after each save.
				itemA = MF.listView.SelectedItems[nAusgewaehlt];	//naechster aus mehreren markierten Eintraegen	
				
				for (int i=0; i <= AnzahlSpalten - 1; i++) {
					astrText[i] = itemA.SubItems[i].Text;
				}
				if (nModus == 2) {									//Kopie
					//-------------------Texte herrichten-----------------------------
					int ixkop =  astrText[0].IndexOf(strKopietext, 0);
					if (ixkop >= 0) {								//Kopietext ist in Titel vorhanden
						astrText[0] = astrText[0].Substring(0, ixkop);
					}
					// The main form supplies the copy number for this base title; anything above
					// 99 is capped so the padded number stays two characters.
					nKopieNr = MF.NaechsteKopieNummer(astrText[0]);	//Kopietext herrichten
					if (nKopieNr > 99) {
						nKopieNr = 99;
					}
					// PadLeft(2) keeps the marker width fixed: 3 gives " >Kopie  3", exactly
					// LKopieText characters.
					string strKopieText = strKopietext + nKopieNr.ToString().PadLeft(2);
					// If the marker would exceed the limit, the base is cut and ends with "...".
					// With LTitelText 60, a 55-character title is cut to 47 characters plus "..."
					// (50), and the marker brings it to 60.
					if (astrText[0].Length + LKopieText > LTitelText ) {
						//Kopietext noch anhaengbar?
						astrText[0] = astrText[0].Substring(0, LTitelText - LKopieText - 3) + "...";
						// The shortened base is a different title, so the copy number is requested
						// again for it.
						nKopieNr = MF.NaechsteKopieNummer(astrText[0]);
						if (nKopieNr > 99) {
							nKopieNr = 99;
						}
						strKopieText = strKopietext + nKopieNr.ToString().PadLeft(2);
					}

					astrText[0] = astrText[0] + strKopieText;
					// The copy gets a fresh DVD number (highest plus one) and title number 1
					// rather than the source row's numbers.
					HoechsteDVDNr();
					astrText[1] = Convert.ToString(nHoeDVDNr + 1);
					astrText[2] = Convert.ToString(1);

					// Refreshes the free numbers and the Frei button captions for the copy.
					NaechsteFreieDVDNr();											
					astrText[9] = nNfrDVDNr.ToString();	 
					iNaechsteFreieDVDNr = Convert.ToInt32(astrText[9]);
					iNaechsteFreieTitelNr = nNfrTitNr;
					btnFreieDVDNr.Text = iNaechsteFreieDVDNr.ToString();							
					btnFreieTitelNr.Text = iNaechsteFreieTitelNr.ToString();							

					NaechsteFreieTitelNr(nNfrDVDNr);
					astrText[10] = nNfrDVDNr.ToString();
					astrText[11] = nNfrTitNr.ToString();
				}
				txtBTitel.Text  = astrText[0];
				txtBDVDNr.Text  = astrText[1];
				txtBTitelNr.Text  = astrText[2]; 
				cmBKategorie.Text = astrText[3];
				txtBStars.Text = astrText[4];
				try {
					dTPDatum.Value = Convert.ToDateTime(astrText[5]);
				}
				catch {
					dTPDatum.Value = System.DateTime.Today;
				}
				txtBBemerkung.Text  = astrText[6];
				cmBKategorie.Text  = astrText[3];
				// Baseline for change detection; in copy mode it already includes the marker.
				strAlterFilmtitel = txtBTitel.Text;
				bFilmTitelGeaendert = false;
				}
			else return false;
			return true;
		}
		
		/// <summary>
		/// Accepts once: new mode adds one row and closes, while edit and copy modes save and move
		/// to the next selected row, closing when none remain.
		/// </summary>
		private void btnUebernehmen_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			bNaechsteEingabe = false;
			if (Uebernehmen()) {
				switch (nModus) {											//0-Neu;1-Aendern;2-Kopie
					case 0:
						bNaechsteEingabe = NachEingabe();
						// Forced false so new mode always closes after one accepted row.
						bNaechsteEingabe = false;
						break;			
					case 1:
						bNaechsteEingabe = NachAenderung();	
						if (bNaechsteEingabe) {
							bNaechsteEingabe = NaechstenEintragAendern();
						}
						break;		
					case 2:
						bNaechsteEingabe = NachKopie();							
						if (bNaechsteEingabe) {
							bNaechsteEingabe = NaechstenEintragAendern();
						}
						break;			
				}
				// Normal completion also closes with Cancel; a failed validation keeps None and
				// leaves the dialog open.
				if(!bNaechsteEingabe) {
					DialogResult = DialogResult.Cancel;
					return;
				} 
				DialogResult = DialogResult.None;
			}
			else {
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Accepts and continues. Mode 0 starts a blank new entry. Mode 1 loads the next selected
		/// entry. Mode 2 copies every remaining selected entry without further prompts, unless
		/// Uebernehmen stops on a duplicate; the dialog then stays open on that entry.
		/// </summary>
		private void btnNaechsteEingabe_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			bNaechsteEingabe = true;
			if (Uebernehmen()) {
				switch (nModus) {											//0-Neu;1-Aendern;2-Kopie
					case 0:
						bNaechsteEingabe = NachEingabe();
						if (bNaechsteEingabe) {
							bNaechsteEingabe = VorEingabe();	
						}						
						break;			
					case 1:
						bNaechsteEingabe = NachAenderung();
						if (bNaechsteEingabe) {
							bNaechsteEingabe = NaechstenEintragAendern();
						}						
						break;		
					case 2:
						bNaechsteEingabe = NachKopie();	
						// Shows a wait cursor and a progress bar that steps once per copied row,
						// up to the selection count.
						Cursor = Cursors.WaitCursor;
						prgBWarten.Visible = true;
						prgBWarten.Maximum =  nAuswahl;
						prgBWarten.Step = 1;
						while (bNaechsteEingabe) {	
							prgBWarten.PerformStep();
							// Both accept buttons stay disabled while the loop runs and are
							// re-enabled afterwards.
							btnNaechsteEingabe.Enabled = false;
							btnUebernehmen.Enabled = false;
							// Loads the next selected row; false means the selection is done.
							bNaechsteEingabe = NaechstenEintragAendern();							
							if (!bNaechsteEingabe) {
								break;
							}
							// Runs the same checks as a manual accept, so duplicate questions can
							// still appear during the loop.
							if (!Uebernehmen()) {
								break;			//Dialog bleibt offen: Eintrag korrigieren
							}							
							bNaechsteEingabe = NachKopie();						
						}
						prgBWarten.Visible = false;
						Cursor = Cursors.Default;
						btnNaechsteEingabe.Enabled = true;
						btnUebernehmen.Enabled = true;						
						break;			
				}
				if(!bNaechsteEingabe) {
					DialogResult = DialogResult.Cancel;
					return;
				} 
				DialogResult = DialogResult.None;
			}
			else {
				DialogResult = DialogResult.None;
			}
		}

		/// <summary>
		/// Returns true only when every check passes; on false, focus is placed on the field that
		/// needs correction and nothing is written.
		/// </summary>
		private bool Uebernehmen() {
			//#####################################################################################
			txtBTitel.Text = txtBTitel.Text.Trim();

			// The title is trimmed first, so a title of only spaces counts as missing.
			if (txtBTitel.Text == "") {
				MessageBox.Show("Titel fehlt !", "Fehlermeldung");
				bFilmTitelOk = false;
				txtBTitel.Focus();
				return false;
			}
			if (txtBTitel.Text != "") {
				if (txtBTitel.Text != strAlterFilmtitel) {
					bFilmTitelGeaendert = true;
				}
				// Asks only while the main form rejects the title and the user has not already
				// chosen to keep it. In edit mode an unchanged title is accepted silently, because
				// it is the row's own title.
				if (!MF.FilmtitelOk(txtBTitel.Text) && !bFilmTitelOk) {
					if (nModus != 1 || bFilmTitelGeaendert) {
						DialogResult bDlg = MessageBox.Show("Filmtitel bereits vorhanden!" + NZ +
							"Erneut eingeben?", "Problem mit dem Filmtitel",
							MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if (bDlg == DialogResult.Yes) {
							bFilmTitelOk = false;
							txtBTitel.Focus();
							return false;
						}
						else if (bDlg == DialogResult.No) {
							bFilmTitelOk = true;
						}
					}
					else {
						bFilmTitelOk = true;
					}
				}
			}
			if (txtBDVDNr.Text == "") {
				MessageBox.Show("DVD-Nr. fehlt !" ,"Fehlermeldung");
				bDVDNrOk = false;
				txtBDVDNr.Focus();
				return false;
			}
			// The DVD number is checked only for new rows and copies; edit mode leaves the field
			// disabled.
			if (nModus != 1) {
				if (txtBDVDNr.Text != "" && !MF.DVDNrOk(txtBDVDNr.Text) && !bDVDNrOk) {
					DialogResult bDlg = MessageBox.Show("DVD-Nr. bereits vorhanden!" + NZ +
						"Erneut eingeben?", "Problem mit der DVD-Nr.",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if (bDlg == DialogResult.Yes) {
						bDVDNrOk = false;
						txtBDVDNr.Focus();
						return false;
					}
					else if (bDlg == DialogResult.No) {
						bDVDNrOk = true;
					}
				}
			}
			if (txtBTitelNr.Text == "") {
				MessageBox.Show("Titel-Nr. fehlt !" + NZ + NZ + "Bitte unbedingt eingeben!",
					"Fehlermeldung",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				txtBTitelNr.Focus();
				return false; 
			}
			if (nModus != 1) {
				// Checks the title number against the DVD number. No (the default button) puts the
				// main form's next title number for that DVD into the field and returns false, so
				// the user sees the change before accepting again. Yes keeps the duplicate number.
				if (txtBTitelNr.Text != "" && !MF.TitelNrOk(txtBDVDNr.Text, txtBTitelNr.Text)) {
					DialogResult dr = MessageBox.Show("Titel-Nr. bei dieser DVD bereits vorhanden!" + NZ + NZ +
						"Wollen Sie etwa einen weiteren Titel" + NZ +
						"für den gleichen Film eingeben?" + NZ + NZ +
						"Nach [Nein] wählen Sie bitte die angebotene" + NZ +
						"nächste freie Titelnummer für diese DVD.", "Problem mit der Titel-Nr.",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
					if (dr == DialogResult.No) {
						txtBTitelNr.Focus();
						txtBTitelNr.Text = MF.NaechsteTitelNr(txtBDVDNr.Text);
						return false;
					}
				}
			}
			// Every accepted category is also added to the list if it is not there yet.
			KategorieEinlisten();
			return true;
		}

		/// <summary>
		/// Copies the fields into astrText in column order, trimmed and cut to their limits.
		/// </summary>
		private void TexteUebergeben() {
			//#####################################################################################
			astrText[0] = StringBegrenzen(txtBTitel.Text.Trim(), LTitelText);
			// Numbers are right-aligned to a fixed width, e.g. "7" with LaengeDVDNr 4 becomes "
			// 7".
			astrText[1] = txtBDVDNr.Text.Trim().PadLeft(LaengeDVDNr);
			astrText[2] = txtBTitelNr.Text.Trim().PadLeft(LaengeTitelNr);
			astrText[3] = StringBegrenzen(cmBKategorie.Text.Trim(), LKategorieText);
			astrText[4] = StringBegrenzen(txtBStars.Text.Trim(), LTitelText);
			astrText[5] = dTPDatum.Value.ToShortDateString();
			astrText[6] = StringBegrenzen(txtBBemerkung.Text.Trim(), LTitelText);																											
		}
		
		/// <summary>
		/// Cuts S to at most L characters; shorter strings are returned unchanged, e.g. a
		/// 70-character string with L 60 keeps its first 60.
		/// </summary>
		private string StringBegrenzen(string S, int L) {
			//#####################################################################################
			if (S.Length > L) {
				S = S.Substring(0, L);
			}
			return S;
		}
		
		private bool NachEingabe() {
			//#####################################################################################
			TexteUebergeben();
			// astrText[0] becomes the item text and indices 1 to AnzahlSpalten-1 become subitems,
			// matching the order NaechstenEintragAendern reads them in.
			item = MF.listView.Items.Add(astrText[0]);								//add first column text here
			for (int i=1; i <= AnzahlSpalten - 1; i++) {
				item.SubItems.Add(astrText[i]);
			}
			// The new row is selected and the main form is marked as changed.
			item.Selected = true;
			MF.bTELLELORChanged = true;
			return true;
		}

		private bool NachAenderung() {
			//#####################################################################################
			TexteUebergeben();
			// Overwrites the selected row in place, then advances. E.g. with 3 rows selected,
			// after the second save nAusgewaehlt is 2 and true is returned; after the third it is
			// 3 and false ends the run.
			itemA = MF.listView.SelectedItems[nAusgewaehlt];
			for (int i=0; i <= AnzahlSpalten - 1; i++) {
				itemA.SubItems[i].Text = astrText[i];
			}
			MF.bTELLELORChanged = true;
			nAusgewaehlt = nAusgewaehlt +1 ;
			if (nAusgewaehlt < nAuswahl) { 	//weiter zum nächsten ausgewählten Eintrag
				return true;
			}
			else {							//[ausgewählt] abgearbeitet
				return false;
			}
		}

		private bool NachKopie() {
			//#####################################################################################
			TexteUebergeben();
			// Appends the copy as a new row and leaves the source row unchanged; the advance and
			// return follow the same rule as NachAenderung.
			item = MF.listView.Items.Add(astrText[0]);								//add first column text here
			for (int i=1; i <= AnzahlSpalten - 1; i++) {
				item.SubItems.Add(astrText[i]);
			}
			MF.bTELLELORChanged = true;
			nAusgewaehlt = nAusgewaehlt +1 ;
			if (nAusgewaehlt < nAuswahl) { 	//weiter zum nächsten ausgewählten Eintrag
				return true;
			}
			else {							//[ausgewählt] abgearbeitet
				return false;
			}
		}

		/// <summary>
		/// Clears only the text fields and the category; the numbers and the date stay as they are.
		/// </summary>
		private void btnLoeschen_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			txtBTitel.Text = "";
			cmBKategorie.Text = "";
			txtBStars.Text = "";
			txtBBemerkung.Text = "";
		}

		private void btnEinlisten_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			KategorieEinlisten();	
		}

		/// <summary>
		/// Adds non-empty category text that is not already in the combo box and flags the list for
		/// write-back on Closing.
		/// </summary>
		private void KategorieEinlisten() {
			//#####################################################################################
			//#####################################################################################
			if (cmBKategorie.Text != "") {
				if (!cmBKategorie.Items.Contains(cmBKategorie.Text)) {
					cmBKategorie.Items.Add(cmBKategorie.Text);
					bKategorieListeGeaendert = true;
				}
			}		
		}

		private void btnAuslisten_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (cmBKategorie.Text != "") {
				if (cmBKategorie.Items.Contains(cmBKategorie.Text)) {
					cmBKategorie.Items.Remove(cmBKategorie.Text);
					bKategorieListeGeaendert = true;
				}
			}		
		}
		
		/// <summary>
		/// First click stores the field text in astrText[i] and shows the note, but only if a note
		/// exists; the next click restores the stored text. The other Notiz handlers follow the
		/// same pattern with their own index.
		/// </summary>
		private void btnNotizFilmtitel_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 0;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					astrText[i] = txtBTitel.Text;
					txtBTitel.Text = astrNotiz[i];
					btnNotizTitel.Text = strDavor;
				}
			}
			else {
				bNotizDavor[i] = true;
				txtBTitel.Text = astrText[i];
				btnNotizTitel.Text = strNotiz;
			}
		}
		
		private void btnNotizDVDNr_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 1;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					astrText[i] = txtBDVDNr.Text;
					txtBDVDNr.Text = astrNotiz[i];
					btnNotizDVDNr.Text = strDavor;
				}
			}
			else {
				bNotizDavor[i] = true;
				txtBDVDNr.Text = astrText[i];
				btnNotizDVDNr.Text = strNotiz;
			}
		}

		private void btnNotizTitelNr_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 2;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					astrText[i] = txtBTitelNr.Text;
					txtBTitelNr.Text = astrNotiz[i];
					btnNotizTitelNr.Text = strDavor;
				}
			}
			else {
				bNotizDavor[i] = true;
				txtBTitelNr.Text = astrText[i];
				btnNotizTitelNr.Text = strNotiz;
			}
		}

		private void btnNotizKategorie_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 3;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					astrText[i] = cmBKategorie.Text;
					cmBKategorie.Text = astrNotiz[i];
					btnNotizKategorie.Text = strDavor;					
				}
			}
			else {
				bNotizDavor[i] = true;
				cmBKategorie.Text = astrText[i];
				btnNotizKategorie.Text = strNotiz;
			}
		}

		private void btnNotizStars_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 4;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					astrText[i] = txtBStars.Text;
					txtBStars.Text = astrNotiz[i];
					btnNotizStars.Text = strDavor;
				}
			}
			else {
				bNotizDavor[i] = true;
				txtBStars.Text = astrText[i];
				btnNotizStars.Text = strNotiz;
			}
		}

		private void btnNotizDatum_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 5;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					// The date is held as a full date-time string here; if the note or stored
					// value cannot be converted, the picker keeps its current date.
					astrText[i] = dTPDatum.Value.ToString();
					try {
						dTPDatum.Value = Convert.ToDateTime(astrNotiz[i]);
					}
					catch {
						//Datum nicht konvertierbar
					}
					btnNotizDatum.Text = strDavor;					
				}
			}
			else {
				bNotizDavor[i] = true;
				try {
					dTPDatum.Value = Convert.ToDateTime(astrText[i]);
				}
				catch {
					//Datum nicht konvertierbar
				}
				btnNotizDatum.Text = strNotiz;
			}
		}

		private void btnNotizBemerkung_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			const int i = 6;
			if (bNotizDavor[i]) {
				if (astrNotiz[i] != "") {
					bNotizDavor[i] = false;
					astrText[i] = txtBBemerkung.Text;
					txtBBemerkung.Text = astrNotiz[i];
					btnNotizBemerkung.Text = strDavor;
				}
			}
			else {
				bNotizDavor[i] = true;
				txtBBemerkung.Text = astrText[i];
				btnNotizBemerkung.Text = strNotiz;
			}
		}

		/// <summary>
		/// Uses the cached free number, not the button caption; the caption shows the same value
		/// once VorEingabe or the copy path have run.
		/// </summary>
		private void btnFreieDVDNr_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			txtBDVDNr.Text = nNfrDVDNr.ToString();
		}

		private void btnFreieTitelNr_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			txtBTitelNr.Text = nNfrTitNr.ToString();
		}

		/// <summary>
		/// Stores the current text as this field's note in the shared array; empty text leaves the
		/// old note in place.
		/// </summary>
		private void btnNotizTitelplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBTitel.Text != "") {
				astrNotiz[0] = txtBTitel.Text;
			}
		}
		
		private void btnNotizDVDNrplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBDVDNr.Text != "") {
				astrNotiz[1] = txtBDVDNr.Text;
			}
		}

		private void btnNotizTitelNrplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBTitelNr.Text != "") {
				astrNotiz[2] = txtBTitelNr.Text;
			}
		}

		private void btnNotizDatumplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			astrNotiz[5] = dTPDatum.Value.ToShortDateString();
		}
		
		private void btnNotizKategorieplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (cmBKategorie.Text != "") {
				astrNotiz[3] = cmBKategorie.Text;
			}
		}

		private void btnNotizStarsplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBStars.Text != "") {
				astrNotiz[4] = txtBStars.Text;
			}
		}

		private void btnNotizBemerkungplus_Click(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBBemerkung.Text != "") {
				astrNotiz[6] = txtBBemerkung.Text;
			}
		}

		/// <summary>
		/// The main form's return value is not used; the result is read from MF.nTitNr straight
		/// after the call, so nothing may run in between.
		/// </summary>
		private int NaechsteFreieTitelNr(int DVDNr) {
			//#####################################################################################
			//#####################################################################################
			MF.NaechsteTitelNr(DVDNr.ToString());
			nADVDNr = DVDNr;
			nAfrTitNr = MF.nTitNr;
			return nAfrTitNr;
		}
		
		private int HoechsteDVDNr() {
			//#####################################################################################
			//#####################################################################################
			MF.HoechsteDVDNr();
			nHoeDVDNr = MF.nDVDNr;
			nHoeTitNr = MF.nTitNr;
			return nHoeDVDNr;
		}
		
		private int NaechsteFreieDVDNr() {
			//#####################################################################################
			//#####################################################################################
			nNfrDVDNr = MF.NaechsteFreieDVDNr();
			// Reads the title number the main form left in nTitNr together with the free DVD
			// number.
			nNfrTitNr = MF.nTitNr;
			return nNfrDVDNr;
		}
		
		private void txtBFilmtitel_TextChanged(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBTitel.Text.Length > LTitelText) {						//Eingabemaskentext
				txtBTitel.Text = txtBTitel.Text.Substring(0, LTitelText);
				txtBTitel.SelectionStart = txtBTitel.Text.Length;
			}
			// Any title edit clears bFilmTitelOk, so a duplicate title kept earlier is questioned
			// again.
			bFilmTitelOk = false;		
		}
		
		private void txtBDVDNr_TextChanged(object sender, System.EventArgs e) {
			//#####################################################################################
			for (int Ix = 0; Ix <= txtBDVDNr.Text.Length - 1; Ix++) {	//Nur Ziffern!!
				if (!char.IsNumber(txtBDVDNr.Text, Ix)) {
					txtBDVDNr.Text = txtBDVDNr.Text.Remove(Ix, 1);
				}
			}
			if (txtBDVDNr.Text.Length > LaengeDVDNr) {								//Laenge DVD-Nr!!
				txtBDVDNr.Text = txtBDVDNr.Text.Substring(0, LaengeDVDNr);
			}
			txtBDVDNr.SelectionStart = txtBDVDNr.Text.Length;
			// A changed DVD number must pass the duplicate check again.
			bDVDNrOk = false;		
		}
				
		private void txtBTitelNr_TextChanged(object sender, System.EventArgs e) {
			//#####################################################################################
			for (int Ix = 0; Ix <= txtBTitelNr.Text.Length - 1; Ix++) {		//Nur Ziffern!!
				if (!char.IsNumber(txtBTitelNr.Text, Ix)) {
					txtBTitelNr.Text = txtBTitelNr.Text.Remove(Ix, 1);
				}
			}
			if (txtBTitelNr.Text.Length > LaengeTitelNr) {								//Laenge TitelNr!!
				txtBTitelNr.Text = txtBTitelNr.Text.Substring(0, LaengeTitelNr);
			}
			txtBTitelNr.SelectionStart = txtBTitelNr.Text.Length;
		}

		private void txtBStars_TextChanged(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBStars.Text.Length > LTitelText) {						//Eingabemaskentext
				txtBStars.Text = txtBStars.Text.Substring(0, LTitelText);
				txtBStars.SelectionStart = txtBStars.Text.Length;
			}	
		}

		private void txtBBemerkungen_TextChanged(object sender, System.EventArgs e) {
			//#####################################################################################
			if (txtBBemerkung.Text.Length > LTitelText) {					//Eingabemaskentext
				txtBBemerkung.Text = txtBBemerkung.Text.Substring(0, LTitelText);
				txtBBemerkung.SelectionStart = txtBBemerkung.Text.Length;
			}
		}
		
		private void cmBKategorie_TextChanged(object sender, System.EventArgs e) {
			//#####################################################################################
			if (cmBKategorie.Text.Length > LKategorieText) {				//Eingabemaskentext
				cmBKategorie.Text = cmBKategorie.Text.Substring(0, LKategorieText);
				cmBKategorie.SelectionStart = cmBKategorie.Text.Length;
			}
		}							
	}
}
