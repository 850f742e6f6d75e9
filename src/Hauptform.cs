/*
 * Manages a film catalogue whose only data store is the seven-column ListView: loading, appending,
 * importing, saving, printing and the alphabet search all read and write listView.Items directly.
 * Files come in two forms, chosen by extension. A binary form holds two serialized ArrayLists,
 * first the items and then the categories. A text form has '|'-separated rows under [Kategorien]
 * and [Filme]. Number lookups sort by the DVD-number column and then return to the title sort.
 * Every path that would discard changes asks AenderungSpeichern first. Window, file and page
 * settings are read from the per-user registry in OnLoad and written back in OnClosed.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using Microsoft.Win32;

namespace TELLELOR
{
	/// <summary>
	/// The public members, such as listView, Kategorie, astrNotiz, the change flags and the number
	/// helpers, are what this form exposes. It passes itself to the entry and replace dialogs it
	/// opens.
	/// </summary>
	public class Hauptform : System.Windows.Forms.Form
	{
        #region Registry
        // Gesamter Registry-Schlüssel
        private string strRegKey = "Software\\Hans_Beispiel\\";
        /// <summary>
        /// Set once in the constructor from strProgrammName and used for the window title and the
        /// registry path.
        /// </summary>
        protected string strProgName;

        /// <summary>
        /// Also the default file name offered by SpeichernUnter and the header text printed at the
        /// top left of every page.
        /// </summary>
        private const string strProgrammName = "TELLELOR";            //Name des Registry-Unterschlüssels

        // Registry-Elemente
        private const string strWinState = "WindowState";          // Zustand des Arbeitsfensters

        private const string strLocationX = "LocationX";           // x-Koordinate der linken, oberen Ecke des Arbeitsfensters
        private const string strLocationY = "LocationY";           // y-Koordinate der linken, obere Ecke des Arbeitsfensters
        private const string strHoehe     = "LocationY";           // Höhe des Arbeitsfensters
        private const string strFensterHoehe = "FensterHoehe";     // Höhe des Arbeitsfensters (normaler Zustand)
        private const string strFensterBreite = "FensterBreite";   // Breite des Arbeitsfensters (normaler Zustand)
        private const string strDateiPfad = "Dateipfad";           // Pfad der letzten TELLELOR-Datei
        private const string strDateiName = "Dateiname";           // Name der letzten TELLELOR-Datei
        private const string strVersion   = "Version";             // Versionsnr. des Programms
        private const string strAbout     = "About";               // About-Dialog am Programmanfang anzeigen ?
        private const string strLizenzOK  = "LizenzOK";            // Lizenzbestimmungen akzeptiert ?
        private const string strToolTip   = "ToolTip";             // Tooltip bei Maus auf Symbolleiste zeigen

        private const string strDruckFormat= "DruckFormat";        // Papierformat
        private const string strSeitenGroesse= "SeitenGroesse";    // Papiergröße
        private const string strRandOben  = "RandOben";            // oberer Seitenrand
        private const string strRandUnten = "RandUnten";           // unterer Seitenrand
        private const string strRandLinks = "RandLinks";           // linker Seitenrand
        private const string strRandRechts = "RandRechts";         // rechter Seitenrand

        /// <summary>
        /// Updated only while WindowState is Normal. If the form is closed maximized or minimized,
        /// the registry still receives the last restorable position and size.
        /// </summary>
        private Rectangle rectNormal;                               // Fensterkoordinaten im Zustand Normal
        #endregion

        #region Programm
        private const string strCopyright = "Copyright © 2007 by Hans Beispiel";
        
        /// <summary>
        /// Written to the registry on close. LoadRegistryInfo compares it with the stored value
        /// and, on a mismatch, resets consent so the About dialog appears again.
        /// </summary>
        public const  string strVersionsNr = "1.10";                // Version des Programmes
        public string strHauptFormText = "";

        /// <summary>
        /// Stored inverted under the About value. True means the About dialog is skipped on the
        /// first Paint after start.
        /// </summary>
        public bool bAboutUnterdruecken = false;
        /// <summary>
        /// If the About dialog closes with this false, AboutZeigen writes the refusal to the
        /// registry and ends the application.
        /// </summary>
        public bool bLizenzOK = false;

        private bool bProgrammStart = true;                         // Erster Paint-Aufruf nach Programmstart

        /// <summary>
        /// Set by NeueDatei, WinVideoLaden, DateiAnhaengen and EintragLoeschen. Cleared only by a
        /// successful DateiLaden or ListeSpeichern. While it is true, closing, opening, importing
        /// and starting a new list prompt through AenderungSpeichern.
        /// </summary>
        public bool bTELLELORChanged = false;                      // Liste verändert
        public bool bTELLELORInChange = false;                     // Liste wird bearbeitet
        /// <summary>
        /// Loaded binary files add their categories here and PruefeKategorien then sorts the list
        /// and removes duplicates. Saved as the second object in binary files and as the
        /// [Kategorien] section in text files.
        /// </summary>
        public ArrayList Kategorie;                                 // Liste aller benutzten Kategorien
        /// <summary>
        /// Sized AnzahlNotizen (12), but Notieren fills only the first AnzahlSpalten (7) slots,
        /// with the columns of the first selected entry.
        /// </summary>
        public string[] astrNotiz;                                  // Notizbereich für kopieren, ändern ...
        private string[] astrText;                                  // Bufferbereich für Texte

        /*-- bei Öffnen/Speichern einer Datei merken -----------------*/
        public string strTELLELORPfad = Application.StartupPath;   // Verzeichnis der letzten TELLELOR-Datei
        public string strTELLELORName = "TELLELOR.dli";           // Name der letzten TELLELOR-Datei
        /// <summary>
        /// Full path used by DateiSpeichern. Empty means no file is assigned yet, so saving goes
        /// through SpeichernUnter and asks for a name.
        /// </summary>
        public string strTELLELORDatei = "";                       // Gesamt-Pfad der letzten TELLELOR-Datei

        public string strHilfeDateiPfad = Application.StartupPath;   // Verzeichnis der Hilfe-Datei
        public string strHilfeDateiName = "TELLELOR.chm";          // Name der Hilfe-Datei

        public string strTELLELORErweiterung = ".dli";             // Ext. einer TELLELOR-Datei
        public string strTELLELORFilter = "TELLELOR-Datei (*.dlb)| *.dlb";// Filter für TELLELOR-Dateien

        public string nZ = "\r\n";                                  // Neue Zeile in Textmeldungen
        public string NZ = "\n";                                    // Neue Zeile in der TELLELOR-Datei
        public string DVDTZ = "|";                                  // Tabulatorzeichen in der TELLELOR-Datei
        public string TZ = "\t";                                    // Tabulatorzeichen in der ListView-Anzeige

        public string strListenVersion = "1.0";                     // Version der TELLELOR-Datei
        /// <summary>
        /// Column 1 texts are left-padded with spaces to this width, so 12 is stored as '  12'.
        /// FilmNrOk compares these padded texts.
        /// </summary>
        public int LaengeDVDNr = 4;                                 // Länge der ersten Spaltennummer (z.B. SpNr, CD-Nr.)
        public int LaengeTitelNr = 3;                               // Länge der zweiten Spaltennummer (z.B. T-Nr.)
        /// <summary>
        /// Every list item carries exactly this many texts (Text plus six subitems). The loaders,
        /// both savers and printing index SubItems[0] to [6] on that basis.
        /// </summary>
        public const int AnzahlSpalten = 7;                         // Anzahl der Spalten (Film-/Datenelemente)
        public const int AnzahlNotizen = 12;

        /// <summary>
        /// Set by HoechsteDVDNr, NaechsteFreieDVDNr and NaechsteTitelNr, and shown in the status
        /// bar by StatusBarAnzeigen.
        /// </summary>
        public int nDVDNr = 1;                                      // gefundene höchste DVD-Nr.
        /// <summary>
        /// Upper bound for DVD numbers. SpNrFormatieren clamps to it, and the append methods stop
        /// numbering once the counter passes it. Its four digits match LaengeDVDNr.
        /// </summary>
        public int nDVDNrMax = 9999;                                // maximale DVD-Nummer
        public int nTitNr = 1;                                      // gefundene höchste Titel-Nr.

        /// <summary>
        /// Titles of copies are the original title followed by this marker and a number.
        /// NaechsteKopieNummer searches for the marker to find the next free copy number.
        /// </summary>
        public const string strKopietext = " >Kopie ";              // Text zur Erkennung von Kopien
        public int LTitelText = 60;
        public int LKategorieText = 40;


        // Merker
        private int nSortSpalte = 0;                                // Sortierspalte
        private bool bSortFolge = true;                             // Sortierfolge
        /// <summary>
        /// Set only by SpeichernUnter when the user chooses to save just the selection. Both save
        /// methods reset it after success, and DateiSpeichern resets it before saving.
        /// </summary>
        private bool bAuswahlSpeichern = false;                     // nur Auswahl speichern 
        /// <summary>
        /// Tracked from key events of the tree. While it is true, node clicks add search words
        /// instead of starting a new search.
        /// </summary>
        private bool bShift = false;                                // Shift-Taste gedrückt

        /*-- Parameter zum Seitendruck ------------------------------*/
        private int  nZeilenProSeite = 56;                          // Anzahl Druckzeilen pro Seite
        private string strDruckText = "";                           // Text zum Drucken
        private string strDruckVonDatei = "";                       // Dateiname des Ausdruck
        private bool bHochFormat = true;                            // Seite im Hochformat ?

        private string strPapierGroesse = "";                       // Papierformat-Bezeichnung
        private int nRandOben  = 15;                                // Separate Speicherung
        private int nRandUnten = 15;
        private int nRandLinks = 20;
        private int nRandRechts= 10;
        private bool bDruckeAuswahl;                                // Drucken nur der ausgewählten Filme
        private int nDruckZeilen;                                   // Zeilen die abgedruckt werden sollen
        private int nDruckStartSeite;                               // Seite von der aus gedruckt oder ausgewählt wird
        /// <summary>
        /// Pages nDruckStartSeite up to nDruckStartSeite + nDruckSeiten - 1 are printed.
        /// printDoc_PrintPage compares the current page against this range to set HasMorePages.
        /// </summary>
        private int nDruckSeiten;                                   // Anzahl Seiten zw. diesen beiden Seitennummern
        /// <summary>
        /// Total page count of the whole list or selection. It is printed as 'von N' in the footer
        /// even when only a page range is printed.
        /// </summary>
        private int nMaxDruckSeiten;                                // Maximale Anzahl der zu druckenden Seiten
        private int nDruckSeite;                                    // aktuell gedruckte Seite
        private Font font;                                          // Zu verwendende Schrift
        private Brush brush;                                        // Schrift-Farbe
        private Pen pen;                                            // Zeichenstift
        private bool bSeitenAuswahl;                                // Nur eine Seitensequenz drucken ?

        /// <summary>
        /// These four sizes are starting values. printDoc_PrintPage replaces them from the margin
        /// bounds of the actual printer page.
        /// </summary>
        private float fZeilenBreite = 709;                          // Breite der Druckzeilen
        private float fZeilenHoehe = 15.97087F;                     // Zeilenabstand
        private float fTextBreite = 709;                            // Breite des druckbaren Bereich
        private float fTextHoehe = 1039.058F;                       // Höhe des druckbaren Bereich
        /// <summary>
        /// Column widths in points passed to StringFormat.SetTabStops, where each value is the
        /// distance from the previous stop. In printDoc_PrintPage they also cap the DVD-number,
        /// title-number and title widths, and the category gets the rest of the line.
        /// </summary>
        private float[] Tabulator = {  39.4F,                       // DVD-Nr.
                                       31.5F,                       // T-Nr.
                                      432.8F} ;                     // Titel

        /// <summary>
        /// While true, the next PrintPage only measures the page and cancels. Drucken sets it
        /// before its first Print call.
        /// </summary>
        private bool bPrintGrafikEinstellen = true;                 // Wird init vor Drucken gezeigt

        #endregion

        #region Menu
        private MainMenu HauptMenu;
        private MenuItem mnuDatei;
        private MenuItem mnuDateiNeu;
        private MenuItem mnuDateiOeffnen;
        private MenuItem menuItem4;
        private MenuItem mnuDateiSpeichern;
        private MenuItem mnuDateiSpeichernUnter;
        private MenuItem menuItem7;
        private MenuItem mnuDateiImportiere;
        private MenuItem mnuImportiereWinVideo;
        private MenuItem mnuDateiExportiere;
        private MenuItem menuItem10;
        private MenuItem mnuDateiDrucken;
        private MenuItem menuItem13;
        private MenuItem mnuDateiBeenden;
        private MenuItem mnuBearbeiten;
        private MenuItem mnuBearbeitenEingabe;
        private MenuItem menuItem1;
        private MenuItem mnuBearbeitenAendern;
        private MenuItem mnuBearbeitenLoeschen;
        private MenuItem mnuBearbeitenKopieren;
        private MenuItem mnuBearbeitenNotieren;
        private MenuItem mnuBearbeitenErsetzen;
        private MenuItem mnuAuswahl;
        private MenuItem mnuAuswahlAllesAuswaehlen;
        private MenuItem mnuAuswahlAuswahlAufheben;
        private MenuItem mnuHilfe;
        private MenuItem mnuHilfeHilfe;
        private MenuItem mnuHilfeAbout;
        private MenuItem mnuDateiSeiteEinrichten;
        private MenuItem menuItem3;
        private MenuItem mnuDateiAnhaengen;
        #endregion

        #region StatusBar      
        private StatusBar statusBar;
        private StatusBarPanel sBPEintraege;
        private StatusBarPanel sBPHoechsteSpNr;
        private StatusBarPanel sBPAusgewaehlt;
        private StatusBarPanel sBPMeldung;
        #endregion

        #region ListView

        private Splitter splitter;
        public ListView listView;
        private ColumnHeader Spalte1;
        private ColumnHeader Spalte2;
        private ColumnHeader Spalte3;
        private ColumnHeader Spalte4;
        private ColumnHeader Spalte5;
        private ColumnHeader Spalte6;
        private ColumnHeader Spalte7;
        #endregion

        #region Symbolleiste
        private ToolBar tBSymbolleiste;
        private ToolBarButton tBSLNeu;
        private ToolBarButton tBSLÖffnen;
        private ToolBarButton tBSLSpeichern;
        private ToolBarButton tBSLSpeichernUnter;
        private ToolBarButton tBSLDrucken;
        private ToolBarButton tBSLEingabe;
        private ToolBarButton tbSLAendern;
        private ToolBarButton tbSLLoeschen;
        private ToolBarButton tbSLKopieren;
        private ToolBarButton tbSLNotieren;
        private ToolBarButton tbSLErsetzen;
        private ToolBarButton tBSLAuswahlAufheben;
        private ImageList imgLSymbolLeiste;
        /// <summary>
        /// Saved to and restored from the registry.
        /// </summary>
        private bool bToolTip = true;
        #endregion

        #region ListViewKontextmenu
        private ContextMenu ctxtM;
        private MenuItem ctxtMAendern;
        private MenuItem ctxtMLoeschen;
        private MenuItem ctxtMKopieren;
        private MenuItem ctxtMErsetzen;
        private MenuItem ctxtMNotieren;
        private MenuItem menuItem6;
        private MenuItem menuItem5;
        #endregion

        #region TreeView
        private TreeView tVwAlpha;
        /// <summary>
        /// Element 0 is the word that starts a search, set by a normal tree selection. Further
        /// elements are added while Shift is held and are matched against the following words of
        /// titles.
        /// </summary>
        private ArrayList arrLTrView;                               // momentan ausgewählte Buchstaben
        #endregion

        #region Drucken
        private System.Drawing.Printing.PrintDocument printDoc;
        private System.Windows.Forms.PrintDialog printDlg;
        private System.Windows.Forms.PageSetupDialog printSetupDlg;
        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip tTHauptForm;

        /// <summary>
        /// InitializeComponent must run first, because the following lines touch the menu items,
        /// toolbar buttons and listView it creates.
        /// </summary>
        public Hauptform()
        {
            InitializeComponent();

            strTELLELORPfad = System.Windows.Forms.Application.StartupPath;

            strProgName = strProgrammName;
            strRegKey = strRegKey + strProgName + "\\";

            strHauptFormText   = strProgName + 
                                "      Version " + strVersionsNr +
                                "      " + strCopyright;
            this.Text = strHauptFormText;
            // Default categories for a fresh start. A loaded binary file adds its own categories
            // to these, and a text file with a [Kategorien] section replaces them.
            string[] strKA = {"Krimi", "Tatort", "Dokumentation", "James Bond", "Bienzle",
                              "Ohnsorg Theater", "Missfits", "Liebesfilm", "Tierfilm", "Western"
                             };
            Kategorie = new ArrayList();
            Kategorie.AddRange(strKA);
            Kategorie.Sort();

            astrNotiz = new string[AnzahlNotizen];
            astrText  = new string[AnzahlNotizen];
            arrLTrView= new ArrayList();

            // Nothing is selected yet, so the selection-dependent buttons and menu items start
            // disabled.
            SymbLeisteEnable(false);

            // Mit dieser Methode wird der Spaltenkopf
            // entsprechend beschriftet.
            SpaltenSortierer(0, true);

            mnuDateiExportiere.Enabled = false;

            // printDoc_PrintPage uses this font, brush and pen. The font's height on the printer
            // graphics sets the line spacing and therefore the rows per page.
            font = new Font("Arial", 10);
            brush = Brushes.Black;
            pen = new Pen(brush, 2);
        }

        /// <summary>
        /// Disposes the designer container, which owns the main menu, image list and tooltip
        /// created with it, then lets the base form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}

			base.Dispose(disposing);
		}

        #region Vom Windows Form-Designer generierter Code
        /// <summary>
        /// Builds the layout. The rest of the class relies on four parts of it. The tree nodes are
        /// the search prefixes: 0; 1 with 100 to 900; 1000; A to Z with Das/Der/Die under D and Ein
        /// under E; and '-'. The toolbar buttons are added in the order that
        /// tBSymbolleiste_ButtonClick maps by index. The list columns Titel, DVD-Nr., T-Nr.,
        /// Kategorie, Stars, Datum and Bemerkung match SubItems 0 to 6. Both print dialogs share
        /// printDoc.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Hauptform));
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("0");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("100");
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("200");
            System.Windows.Forms.TreeNode treeNode4 = new System.Windows.Forms.TreeNode("300");
            System.Windows.Forms.TreeNode treeNode5 = new System.Windows.Forms.TreeNode("400");
            System.Windows.Forms.TreeNode treeNode6 = new System.Windows.Forms.TreeNode("500");
            System.Windows.Forms.TreeNode treeNode7 = new System.Windows.Forms.TreeNode("600");
            System.Windows.Forms.TreeNode treeNode8 = new System.Windows.Forms.TreeNode("700");
            System.Windows.Forms.TreeNode treeNode9 = new System.Windows.Forms.TreeNode("800");
            System.Windows.Forms.TreeNode treeNode10 = new System.Windows.Forms.TreeNode("900");
            System.Windows.Forms.TreeNode treeNode11 = new System.Windows.Forms.TreeNode("1", new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3,
            treeNode4,
            treeNode5,
            treeNode6,
            treeNode7,
            treeNode8,
            treeNode9,
            treeNode10});
            System.Windows.Forms.TreeNode treeNode12 = new System.Windows.Forms.TreeNode("1000");
            System.Windows.Forms.TreeNode treeNode13 = new System.Windows.Forms.TreeNode("A");
            System.Windows.Forms.TreeNode treeNode14 = new System.Windows.Forms.TreeNode("B");
            System.Windows.Forms.TreeNode treeNode15 = new System.Windows.Forms.TreeNode("C");
            System.Windows.Forms.TreeNode treeNode16 = new System.Windows.Forms.TreeNode("Das");
            System.Windows.Forms.TreeNode treeNode17 = new System.Windows.Forms.TreeNode("Der");
            System.Windows.Forms.TreeNode treeNode18 = new System.Windows.Forms.TreeNode("Die");
            System.Windows.Forms.TreeNode treeNode19 = new System.Windows.Forms.TreeNode("D", new System.Windows.Forms.TreeNode[] {
            treeNode16,
            treeNode17,
            treeNode18});
            System.Windows.Forms.TreeNode treeNode20 = new System.Windows.Forms.TreeNode("Ein");
            System.Windows.Forms.TreeNode treeNode21 = new System.Windows.Forms.TreeNode("E", new System.Windows.Forms.TreeNode[] {
            treeNode20});
            System.Windows.Forms.TreeNode treeNode22 = new System.Windows.Forms.TreeNode("F");
            System.Windows.Forms.TreeNode treeNode23 = new System.Windows.Forms.TreeNode("G");
            System.Windows.Forms.TreeNode treeNode24 = new System.Windows.Forms.TreeNode("H");
            System.Windows.Forms.TreeNode treeNode25 = new System.Windows.Forms.TreeNode("I");
            System.Windows.Forms.TreeNode treeNode26 = new System.Windows.Forms.TreeNode("J");
            System.Windows.Forms.TreeNode treeNode27 = new System.Windows.Forms.TreeNode("K");
            System.Windows.Forms.TreeNode treeNode28 = new System.Windows.Forms.TreeNode("L");
            System.Windows.Forms.TreeNode treeNode29 = new System.Windows.Forms.TreeNode("M");
            System.Windows.Forms.TreeNode treeNode30 = new System.Windows.Forms.TreeNode("N");
            System.Windows.Forms.TreeNode treeNode31 = new System.Windows.Forms.TreeNode("O");
            System.Windows.Forms.TreeNode treeNode32 = new System.Windows.Forms.TreeNode("P");
            System.Windows.Forms.TreeNode treeNode33 = new System.Windows.Forms.TreeNode("Q");
            System.Windows.Forms.TreeNode treeNode34 = new System.Windows.Forms.TreeNode("R");
            System.Windows.Forms.TreeNode treeNode35 = new System.Windows.Forms.TreeNode("S");
            System.Windows.Forms.TreeNode treeNode36 = new System.Windows.Forms.TreeNode("T");
            System.Windows.Forms.TreeNode treeNode37 = new System.Windows.Forms.TreeNode("U");
            System.Windows.Forms.TreeNode treeNode38 = new System.Windows.Forms.TreeNode("V");
            System.Windows.Forms.TreeNode treeNode39 = new System.Windows.Forms.TreeNode("W");
            System.Windows.Forms.TreeNode treeNode40 = new System.Windows.Forms.TreeNode("X");
            System.Windows.Forms.TreeNode treeNode41 = new System.Windows.Forms.TreeNode("Y");
            System.Windows.Forms.TreeNode treeNode42 = new System.Windows.Forms.TreeNode("Z");
            System.Windows.Forms.TreeNode treeNode43 = new System.Windows.Forms.TreeNode("-");
            this.HauptMenu = new System.Windows.Forms.MainMenu(this.components);
            this.mnuDatei = new System.Windows.Forms.MenuItem();
            this.mnuDateiNeu = new System.Windows.Forms.MenuItem();
            this.mnuDateiOeffnen = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.mnuDateiSpeichern = new System.Windows.Forms.MenuItem();
            this.mnuDateiSpeichernUnter = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.mnuDateiImportiere = new System.Windows.Forms.MenuItem();
            this.mnuImportiereWinVideo = new System.Windows.Forms.MenuItem();
            this.mnuDateiExportiere = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.mnuDateiAnhaengen = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.mnuDateiSeiteEinrichten = new System.Windows.Forms.MenuItem();
            this.mnuDateiDrucken = new System.Windows.Forms.MenuItem();
            this.menuItem13 = new System.Windows.Forms.MenuItem();
            this.mnuDateiBeenden = new System.Windows.Forms.MenuItem();
            this.mnuBearbeiten = new System.Windows.Forms.MenuItem();
            this.mnuBearbeitenEingabe = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.mnuBearbeitenAendern = new System.Windows.Forms.MenuItem();
            this.mnuBearbeitenLoeschen = new System.Windows.Forms.MenuItem();
            this.mnuBearbeitenKopieren = new System.Windows.Forms.MenuItem();
            this.mnuBearbeitenNotieren = new System.Windows.Forms.MenuItem();
            this.mnuBearbeitenErsetzen = new System.Windows.Forms.MenuItem();
            this.mnuAuswahl = new System.Windows.Forms.MenuItem();
            this.mnuAuswahlAllesAuswaehlen = new System.Windows.Forms.MenuItem();
            this.mnuAuswahlAuswahlAufheben = new System.Windows.Forms.MenuItem();
            this.mnuHilfe = new System.Windows.Forms.MenuItem();
            this.mnuHilfeHilfe = new System.Windows.Forms.MenuItem();
            this.mnuHilfeAbout = new System.Windows.Forms.MenuItem();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.sBPEintraege = new System.Windows.Forms.StatusBarPanel();
            this.sBPHoechsteSpNr = new System.Windows.Forms.StatusBarPanel();
            this.sBPAusgewaehlt = new System.Windows.Forms.StatusBarPanel();
            this.sBPMeldung = new System.Windows.Forms.StatusBarPanel();
            this.tBSymbolleiste = new System.Windows.Forms.ToolBar();
            this.tBSLNeu = new System.Windows.Forms.ToolBarButton();
            this.tBSLÖffnen = new System.Windows.Forms.ToolBarButton();
            this.tBSLSpeichern = new System.Windows.Forms.ToolBarButton();
            this.tBSLSpeichernUnter = new System.Windows.Forms.ToolBarButton();
            this.tBSLDrucken = new System.Windows.Forms.ToolBarButton();
            this.tBSLEingabe = new System.Windows.Forms.ToolBarButton();
            this.tbSLAendern = new System.Windows.Forms.ToolBarButton();
            this.tbSLLoeschen = new System.Windows.Forms.ToolBarButton();
            this.tbSLKopieren = new System.Windows.Forms.ToolBarButton();
            this.tbSLNotieren = new System.Windows.Forms.ToolBarButton();
            this.tbSLErsetzen = new System.Windows.Forms.ToolBarButton();
            this.tBSLAuswahlAufheben = new System.Windows.Forms.ToolBarButton();
            this.imgLSymbolLeiste = new System.Windows.Forms.ImageList(this.components);
            this.tVwAlpha = new System.Windows.Forms.TreeView();
            this.splitter = new System.Windows.Forms.Splitter();
            this.listView = new System.Windows.Forms.ListView();
            this.Spalte1 = new System.Windows.Forms.ColumnHeader();
            this.Spalte2 = new System.Windows.Forms.ColumnHeader();
            this.Spalte3 = new System.Windows.Forms.ColumnHeader();
            this.Spalte4 = new System.Windows.Forms.ColumnHeader();
            this.Spalte5 = new System.Windows.Forms.ColumnHeader();
            this.Spalte6 = new System.Windows.Forms.ColumnHeader();
            this.Spalte7 = new System.Windows.Forms.ColumnHeader();
            this.ctxtM = new System.Windows.Forms.ContextMenu();
            this.ctxtMAendern = new System.Windows.Forms.MenuItem();
            this.ctxtMLoeschen = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.ctxtMKopieren = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.ctxtMNotieren = new System.Windows.Forms.MenuItem();
            this.ctxtMErsetzen = new System.Windows.Forms.MenuItem();
            this.tTHauptForm = new System.Windows.Forms.ToolTip(this.components);
            this.printDoc = new System.Drawing.Printing.PrintDocument();
            this.printSetupDlg = new System.Windows.Forms.PageSetupDialog();
            this.printDlg = new System.Windows.Forms.PrintDialog();
            ((System.ComponentModel.ISupportInitialize)(this.sBPEintraege)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBPHoechsteSpNr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBPAusgewaehlt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBPMeldung)).BeginInit();
            this.SuspendLayout();
            // 
            // HauptMenu
            // 
            this.HauptMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDatei,
            this.mnuBearbeiten,
            this.mnuAuswahl,
            this.mnuHilfe});
            // 
            // mnuDatei
            // 
            this.mnuDatei.Index = 0;
            this.mnuDatei.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuDateiNeu,
            this.mnuDateiOeffnen,
            this.menuItem4,
            this.mnuDateiSpeichern,
            this.mnuDateiSpeichernUnter,
            this.menuItem7,
            this.mnuDateiImportiere,
            this.mnuDateiExportiere,
            this.menuItem3,
            this.mnuDateiAnhaengen,
            this.menuItem10,
            this.mnuDateiSeiteEinrichten,
            this.mnuDateiDrucken,
            this.menuItem13,
            this.mnuDateiBeenden});
            this.mnuDatei.Text = "Datei";
            // 
            // mnuDateiNeu
            // 
            this.mnuDateiNeu.Index = 0;
            this.mnuDateiNeu.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.mnuDateiNeu.Text = "&Neu";
            this.mnuDateiNeu.Click += new System.EventHandler(this.mnuDateiNeu_Click);
            // 
            // mnuDateiOeffnen
            // 
            this.mnuDateiOeffnen.Index = 1;
            this.mnuDateiOeffnen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.mnuDateiOeffnen.Text = "Ö&ffnen";
            this.mnuDateiOeffnen.Click += new System.EventHandler(this.mnuDateienOeffnen_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 2;
            this.menuItem4.Text = "-";
            // 
            // mnuDateiSpeichern
            // 
            this.mnuDateiSpeichern.Index = 3;
            this.mnuDateiSpeichern.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.mnuDateiSpeichern.Text = "&Speichern";
            this.mnuDateiSpeichern.Click += new System.EventHandler(this.mnuDateiSpeichern_Click);
            // 
            // mnuDateiSpeichernUnter
            // 
            this.mnuDateiSpeichernUnter.Index = 4;
            this.mnuDateiSpeichernUnter.Shortcut = System.Windows.Forms.Shortcut.CtrlU;
            this.mnuDateiSpeichernUnter.Text = "Speichern &unter ...";
            this.mnuDateiSpeichernUnter.Click += new System.EventHandler(this.mnuDateiSpeichernUnter_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 5;
            this.menuItem7.Text = "-";
            // 
            // mnuDateiImportiere
            // 
            this.mnuDateiImportiere.Index = 6;
            this.mnuDateiImportiere.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuImportiereWinVideo});
            this.mnuDateiImportiere.Text = "&Importiere";
            // 
            // mnuImportiereWinVideo
            // 
            this.mnuImportiereWinVideo.Index = 0;
            this.mnuImportiereWinVideo.Text = "WinVideo-Textdatei";
            this.mnuImportiereWinVideo.Click += new System.EventHandler(this.mnuImportiereWinVideo_Click);
            // 
            // mnuDateiExportiere
            // 
            this.mnuDateiExportiere.Index = 7;
            this.mnuDateiExportiere.Text = "&Exportiere";
            this.mnuDateiExportiere.Click += new System.EventHandler(this.mnDateiExportiere_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 8;
            this.menuItem3.Text = "-";
            // 
            // mnuDateiAnhaengen
            // 
            this.mnuDateiAnhaengen.Index = 9;
            this.mnuDateiAnhaengen.Text = "Anhängen";
            this.mnuDateiAnhaengen.Click += new System.EventHandler(this.mnuDateiAnhaengen_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 10;
            this.menuItem10.Text = "-";
            // 
            // mnuDateiSeiteEinrichten
            // 
            this.mnuDateiSeiteEinrichten.Index = 11;
            this.mnuDateiSeiteEinrichten.Text = "Seite einrichten";
            this.mnuDateiSeiteEinrichten.Click += new System.EventHandler(this.mnuDateiSeiteEinrichten_Click);
            // 
            // mnuDateiDrucken
            // 
            this.mnuDateiDrucken.Index = 12;
            this.mnuDateiDrucken.Shortcut = System.Windows.Forms.Shortcut.CtrlP;
            this.mnuDateiDrucken.Text = "Drucken";
            this.mnuDateiDrucken.Click += new System.EventHandler(this.mnDateiDrucken_Click);
            // 
            // menuItem13
            // 
            this.menuItem13.Index = 13;
            this.menuItem13.Text = "-";
            // 
            // mnuDateiBeenden
            // 
            this.mnuDateiBeenden.Index = 14;
            this.mnuDateiBeenden.Text = "Beenden";
            this.mnuDateiBeenden.Click += new System.EventHandler(this.mnuDateiBeenden_Click);
            // 
            // mnuBearbeiten
            // 
            this.mnuBearbeiten.Index = 1;
            this.mnuBearbeiten.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuBearbeitenEingabe,
            this.menuItem1,
            this.mnuBearbeitenAendern,
            this.mnuBearbeitenLoeschen,
            this.mnuBearbeitenKopieren,
            this.mnuBearbeitenNotieren,
            this.mnuBearbeitenErsetzen});
            this.mnuBearbeiten.Text = "Bearbeiten";
            // 
            // mnuBearbeitenEingabe
            // 
            this.mnuBearbeitenEingabe.Index = 0;
            this.mnuBearbeitenEingabe.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.mnuBearbeitenEingabe.Text = "Eingabe";
            this.mnuBearbeitenEingabe.Click += new System.EventHandler(this.mnuBearbeitenEingabe_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 1;
            this.menuItem1.Text = "-";
            // 
            // mnuBearbeitenAendern
            // 
            this.mnuBearbeitenAendern.Index = 2;
            this.mnuBearbeitenAendern.Shortcut = System.Windows.Forms.Shortcut.CtrlE;
            this.mnuBearbeitenAendern.Text = "Ändern";
            this.mnuBearbeitenAendern.Click += new System.EventHandler(this.mnuBearbeitenAendern_Click);
            // 
            // mnuBearbeitenLoeschen
            // 
            this.mnuBearbeitenLoeschen.Index = 3;
            this.mnuBearbeitenLoeschen.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.mnuBearbeitenLoeschen.Text = "Löschen";
            this.mnuBearbeitenLoeschen.Click += new System.EventHandler(this.mnuBearbeitenLoeschen_Click);
            // 
            // mnuBearbeitenKopieren
            // 
            this.mnuBearbeitenKopieren.Index = 4;
            this.mnuBearbeitenKopieren.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.mnuBearbeitenKopieren.Text = "Kopieren";
            this.mnuBearbeitenKopieren.Click += new System.EventHandler(this.mnuBearbeitenKopieren_Click);
            // 
            // mnuBearbeitenNotieren
            // 
            this.mnuBearbeitenNotieren.Index = 5;
            this.mnuBearbeitenNotieren.Shortcut = System.Windows.Forms.Shortcut.CtrlV;
            this.mnuBearbeitenNotieren.Text = "Notieren";
            this.mnuBearbeitenNotieren.Click += new System.EventHandler(this.mnuBearbeitenNotieren_Click);
            // 
            // mnuBearbeitenErsetzen
            // 
            this.mnuBearbeitenErsetzen.Index = 6;
            this.mnuBearbeitenErsetzen.Shortcut = System.Windows.Forms.Shortcut.CtrlH;
            this.mnuBearbeitenErsetzen.Text = "Ersetzen";
            this.mnuBearbeitenErsetzen.Click += new System.EventHandler(this.mnuBearbeitenErsetzen_Click);
            // 
            // mnuAuswahl
            // 
            this.mnuAuswahl.Index = 2;
            this.mnuAuswahl.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuAuswahlAllesAuswaehlen,
            this.mnuAuswahlAuswahlAufheben});
            this.mnuAuswahl.Text = "Auswahl";
            // 
            // mnuAuswahlAllesAuswaehlen
            // 
            this.mnuAuswahlAllesAuswaehlen.Index = 0;
            this.mnuAuswahlAllesAuswaehlen.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.mnuAuswahlAllesAuswaehlen.Text = "Alles auswählen";
            this.mnuAuswahlAllesAuswaehlen.Click += new System.EventHandler(this.mnuAuswahlAllesAuswaehlen_Click);
            // 
            // mnuAuswahlAuswahlAufheben
            // 
            this.mnuAuswahlAuswahlAufheben.Index = 1;
            this.mnuAuswahlAuswahlAufheben.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
            this.mnuAuswahlAuswahlAufheben.Text = "Auswahl aufheben";
            this.mnuAuswahlAuswahlAufheben.Click += new System.EventHandler(this.mnuAuswahlAuswahlAufheben_Click);
            // 
            // mnuHilfe
            // 
            this.mnuHilfe.Index = 3;
            this.mnuHilfe.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.mnuHilfeHilfe,
            this.mnuHilfeAbout});
            this.mnuHilfe.Text = "Hilfe";
            // 
            // mnuHilfeHilfe
            // 
            this.mnuHilfeHilfe.Index = 0;
            this.mnuHilfeHilfe.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.mnuHilfeHilfe.Text = "Hilfe";
            this.mnuHilfeHilfe.Click += new System.EventHandler(this.mnuHilfeHilfe_Click);
            // 
            // mnuHilfeAbout
            // 
            this.mnuHilfeAbout.Index = 1;
            this.mnuHilfeAbout.Text = "Über";
            this.mnuHilfeAbout.Click += new System.EventHandler(this.mnuHilfeAbout_Click);
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 510);
            this.statusBar.Name = "statusBar";
            this.statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.sBPEintraege,
            this.sBPHoechsteSpNr,
            this.sBPAusgewaehlt,
            this.sBPMeldung});
            this.statusBar.ShowPanels = true;
            this.statusBar.Size = new System.Drawing.Size(792, 24);
            this.statusBar.TabIndex = 0;
            this.statusBar.Text = "Status";
            // 
            // sBPEintraege
            // 
            this.sBPEintraege.Name = "sBPEintraege";
            this.sBPEintraege.Text = "Einträge:  9999";
            this.sBPEintraege.Width = 95;
            // 
            // sBPHoechsteSpNr
            // 
            this.sBPHoechsteSpNr.Name = "sBPHoechsteSpNr";
            this.sBPHoechsteSpNr.Text = "Höchste Sp-Nr.:  9999";
            this.sBPHoechsteSpNr.Width = 140;
            // 
            // sBPAusgewaehlt
            // 
            this.sBPAusgewaehlt.Name = "sBPAusgewaehlt";
            this.sBPAusgewaehlt.Text = "Ausgewählt:  9999";
            this.sBPAusgewaehlt.Width = 120;
            // 
            // sBPMeldung
            // 
            this.sBPMeldung.Name = "sBPMeldung";
            this.sBPMeldung.Width = 300;
            // 
            // tBSymbolleiste
            // 
            this.tBSymbolleiste.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this.tBSLNeu,
            this.tBSLÖffnen,
            this.tBSLSpeichern,
            this.tBSLSpeichernUnter,
            this.tBSLDrucken,
            this.tBSLEingabe,
            this.tbSLAendern,
            this.tbSLLoeschen,
            this.tbSLKopieren,
            this.tbSLNotieren,
            this.tbSLErsetzen,
            this.tBSLAuswahlAufheben});
            this.tBSymbolleiste.DropDownArrows = true;
            this.tBSymbolleiste.ImageList = this.imgLSymbolLeiste;
            this.tBSymbolleiste.Location = new System.Drawing.Point(0, 0);
            this.tBSymbolleiste.Name = "tBSymbolleiste";
            this.tBSymbolleiste.ShowToolTips = true;
            this.tBSymbolleiste.Size = new System.Drawing.Size(792, 45);
            this.tBSymbolleiste.TabIndex = 1;
            this.tBSymbolleiste.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tBSymbolleiste_ButtonClick);
            // 
            // tBSLNeu
            // 
            this.tBSLNeu.ImageIndex = 0;
            this.tBSLNeu.Name = "tBSLNeu";
            this.tBSLNeu.Text = "Neu";
            this.tBSLNeu.ToolTipText = "Neue Filmdatei anlegen";
            // 
            // tBSLÖffnen
            // 
            this.tBSLÖffnen.ImageIndex = 1;
            this.tBSLÖffnen.Name = "tBSLÖffnen";
            this.tBSLÖffnen.Text = "Öffnen";
            this.tBSLÖffnen.ToolTipText = "Filmdatei laden";
            // 
            // tBSLSpeichern
            // 
            this.tBSLSpeichern.ImageIndex = 2;
            this.tBSLSpeichern.Name = "tBSLSpeichern";
            this.tBSLSpeichern.Text = "Speichern";
            this.tBSLSpeichern.ToolTipText = "Filmliste speichern";
            // 
            // tBSLSpeichernUnter
            // 
            this.tBSLSpeichernUnter.ImageIndex = 3;
            this.tBSLSpeichernUnter.Name = "tBSLSpeichernUnter";
            this.tBSLSpeichernUnter.Text = "Speichern unter...";
            this.tBSLSpeichernUnter.ToolTipText = "Filmliste unter anderem Namen speichern.\nAuswahl wird berücksichtigt.";
            // 
            // tBSLDrucken
            // 
            this.tBSLDrucken.ImageIndex = 11;
            this.tBSLDrucken.Name = "tBSLDrucken";
            this.tBSLDrucken.Text = "Drucken";
            this.tBSLDrucken.ToolTipText = "Alles bzw. Auswahl drucken";
            // 
            // tBSLEingabe
            // 
            this.tBSLEingabe.ImageIndex = 4;
            this.tBSLEingabe.Name = "tBSLEingabe";
            this.tBSLEingabe.Text = "Eingabe";
            this.tBSLEingabe.ToolTipText = "Neuen Film in die Liste eingeben";
            // 
            // tbSLAendern
            // 
            this.tbSLAendern.ImageIndex = 5;
            this.tbSLAendern.Name = "tbSLAendern";
            this.tbSLAendern.Text = "Ändern";
            this.tbSLAendern.ToolTipText = "Ausgewählten Filmeintrag ändern";
            // 
            // tbSLLoeschen
            // 
            this.tbSLLoeschen.ImageIndex = 6;
            this.tbSLLoeschen.Name = "tbSLLoeschen";
            this.tbSLLoeschen.Text = "Löschen";
            this.tbSLLoeschen.ToolTipText = "Gewählte Filme löschen";
            // 
            // tbSLKopieren
            // 
            this.tbSLKopieren.ImageIndex = 7;
            this.tbSLKopieren.Name = "tbSLKopieren";
            this.tbSLKopieren.Text = "Kopieren";
            this.tbSLKopieren.ToolTipText = "Gewählten Film kopieren";
            // 
            // tbSLNotieren
            // 
            this.tbSLNotieren.ImageIndex = 8;
            this.tbSLNotieren.Name = "tbSLNotieren";
            this.tbSLNotieren.Text = "Notieren";
            this.tbSLNotieren.ToolTipText = "Gewählten Film für spätere Verwendung notieren";
            // 
            // tbSLErsetzen
            // 
            this.tbSLErsetzen.ImageIndex = 9;
            this.tbSLErsetzen.Name = "tbSLErsetzen";
            this.tbSLErsetzen.Text = "Ersetzen";
            this.tbSLErsetzen.ToolTipText = "In den ausgewählten Filmen Texteinträge ersetzen";
            // 
            // tBSLAuswahlAufheben
            // 
            this.tBSLAuswahlAufheben.ImageIndex = 10;
            this.tBSLAuswahlAufheben.Name = "tBSLAuswahlAufheben";
            this.tBSLAuswahlAufheben.Text = "Ausw.=0";
            this.tBSLAuswahlAufheben.ToolTipText = "Auswahl aufheben [Strg+D]";
            // 
            // imgLSymbolLeiste
            // 
            this.imgLSymbolLeiste.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgLSymbolLeiste.ImageStream")));
            this.imgLSymbolLeiste.TransparentColor = System.Drawing.Color.Transparent;
            this.imgLSymbolLeiste.Images.SetKeyName(0, "");
            this.imgLSymbolLeiste.Images.SetKeyName(1, "");
            this.imgLSymbolLeiste.Images.SetKeyName(2, "");
            this.imgLSymbolLeiste.Images.SetKeyName(3, "");
            this.imgLSymbolLeiste.Images.SetKeyName(4, "");
            this.imgLSymbolLeiste.Images.SetKeyName(5, "");
            this.imgLSymbolLeiste.Images.SetKeyName(6, "");
            this.imgLSymbolLeiste.Images.SetKeyName(7, "");
            this.imgLSymbolLeiste.Images.SetKeyName(8, "");
            this.imgLSymbolLeiste.Images.SetKeyName(9, "");
            this.imgLSymbolLeiste.Images.SetKeyName(10, "");
            this.imgLSymbolLeiste.Images.SetKeyName(11, "");
            // 
            // tVwAlpha
            // 
            this.tVwAlpha.Dock = System.Windows.Forms.DockStyle.Left;
            this.tVwAlpha.Location = new System.Drawing.Point(0, 45);
            this.tVwAlpha.Name = "tVwAlpha";
            treeNode1.Name = "";
            treeNode1.Text = "0";
            treeNode2.Name = "";
            treeNode2.Text = "100";
            treeNode3.Name = "";
            treeNode3.Text = "200";
            treeNode4.Name = "";
            treeNode4.Text = "300";
            treeNode5.Name = "";
            treeNode5.Text = "400";
            treeNode6.Name = "";
            treeNode6.Text = "500";
            treeNode7.Name = "";
            treeNode7.Text = "600";
            treeNode8.Name = "";
            treeNode8.Text = "700";
            treeNode9.Name = "";
            treeNode9.Text = "800";
            treeNode10.Name = "";
            treeNode10.Text = "900";
            treeNode11.Name = "";
            treeNode11.Text = "1";
            treeNode12.Name = "";
            treeNode12.Text = "1000";
            treeNode13.Name = "";
            treeNode13.Text = "A";
            treeNode14.Name = "";
            treeNode14.Text = "B";
            treeNode15.Name = "";
            treeNode15.Text = "C";
            treeNode16.Name = "";
            treeNode16.Text = "Das";
            treeNode17.Name = "";
            treeNode17.Text = "Der";
            treeNode18.Name = "";
            treeNode18.Text = "Die";
            treeNode19.Name = "";
            treeNode19.Text = "D";
            treeNode20.Name = "";
            treeNode20.Text = "Ein";
            treeNode21.Name = "";
            treeNode21.Text = "E";
            treeNode22.Name = "";
            treeNode22.Text = "F";
            treeNode23.Name = "";
            treeNode23.Text = "G";
            treeNode24.Name = "";
            treeNode24.Text = "H";
            treeNode25.Name = "";
            treeNode25.Text = "I";
            treeNode26.Name = "";
            treeNode26.Text = "J";
            treeNode27.Name = "";
            treeNode27.Text = "K";
            treeNode28.Name = "";
            treeNode28.Text = "L";
            treeNode29.Name = "";
            treeNode29.Text = "M";
            treeNode30.Name = "";
            treeNode30.Text = "N";
            treeNode31.Name = "";
            treeNode31.Text = "O";
            treeNode32.Name = "";
            treeNode32.Text = "P";
            treeNode33.Name = "";
            treeNode33.Text = "Q";
            treeNode34.Name = "";
            treeNode34.Text = "R";
            treeNode35.Name = "";
            treeNode35.Text = "S";
            treeNode36.Name = "";
            treeNode36.Text = "T";
            treeNode37.Name = "";
            treeNode37.Text = "U";
            treeNode38.Name = "";
            treeNode38.Text = "V";
            treeNode39.Name = "";
            treeNode39.Text = "W";
            treeNode40.Name = "";
            treeNode40.Text = "X";
            treeNode41.Name = "";
            treeNode41.Text = "Y";
            treeNode42.Name = "";
            treeNode42.Text = "Z";
            treeNode43.Name = "";
            treeNode43.Text = "-";
            this.tVwAlpha.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1,
            treeNode11,
            treeNode12,
            treeNode13,
            treeNode14,
            treeNode15,
            treeNode19,
            treeNode21,
            treeNode22,
            treeNode23,
            treeNode24,
            treeNode25,
            treeNode26,
            treeNode27,
            treeNode28,
            treeNode29,
            treeNode30,
            treeNode31,
            treeNode32,
            treeNode33,
            treeNode34,
            treeNode35,
            treeNode36,
            treeNode37,
            treeNode38,
            treeNode39,
            treeNode40,
            treeNode41,
            treeNode42,
            treeNode43});
            this.tVwAlpha.Size = new System.Drawing.Size(88, 465);
            this.tVwAlpha.TabIndex = 2;
            this.tVwAlpha.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tVwAlpha_AfterSelect);
            this.tVwAlpha.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tVwAlpha_NodeMouseClick);
            this.tVwAlpha.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tVwAlpha_KeyUp);
            this.tVwAlpha.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tVwAlpha_BeforeSelect);
            this.tVwAlpha.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tVwAlpha_KeyDown);
            // 
            // splitter
            // 
            this.splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.splitter.Location = new System.Drawing.Point(88, 45);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(8, 465);
            this.splitter.TabIndex = 3;
            this.splitter.TabStop = false;
            // 
            // listView
            // 
            this.listView.BackColor = System.Drawing.SystemColors.Window;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Spalte1,
            this.Spalte2,
            this.Spalte3,
            this.Spalte4,
            this.Spalte5,
            this.Spalte6,
            this.Spalte7});
            this.listView.ContextMenu = this.ctxtM;
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.HideSelection = false;
            this.listView.Location = new System.Drawing.Point(96, 45);
            this.listView.Name = "listView";
            this.listView.Size = new System.Drawing.Size(696, 465);
            this.listView.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listView.TabIndex = 4;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listView_MouseUp);
            this.listView.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listView_ColumnClick);
            // 
            // Spalte1
            // 
            this.Spalte1.Text = "Titel";
            this.Spalte1.Width = 400;
            // 
            // Spalte2
            // 
            this.Spalte2.Text = "DVD-Nr.";
            this.Spalte2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Spalte2.Width = 80;
            // 
            // Spalte3
            // 
            this.Spalte3.Text = "T-Nr.";
            this.Spalte3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.Spalte3.Width = 50;
            // 
            // Spalte4
            // 
            this.Spalte4.Text = "Kategorie";
            this.Spalte4.Width = 160;
            // 
            // Spalte5
            // 
            this.Spalte5.Text = "Stars";
            this.Spalte5.Width = 350;
            // 
            // Spalte6
            // 
            this.Spalte6.Text = "Datum";
            this.Spalte6.Width = 80;
            // 
            // Spalte7
            // 
            this.Spalte7.Text = "Bemerkung";
            this.Spalte7.Width = 300;
            // 
            // ctxtM
            // 
            this.ctxtM.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.ctxtMAendern,
            this.ctxtMLoeschen,
            this.menuItem6,
            this.ctxtMKopieren,
            this.menuItem5,
            this.ctxtMNotieren,
            this.ctxtMErsetzen});
            // 
            // ctxtMAendern
            // 
            this.ctxtMAendern.Index = 0;
            this.ctxtMAendern.Text = "Ändern";
            this.ctxtMAendern.Click += new System.EventHandler(this.ctxtMAendern_Click);
            // 
            // ctxtMLoeschen
            // 
            this.ctxtMLoeschen.Index = 1;
            this.ctxtMLoeschen.Text = "Löschen";
            this.ctxtMLoeschen.Click += new System.EventHandler(this.ctxtMLoeschen_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 2;
            this.menuItem6.Text = "-";
            // 
            // ctxtMKopieren
            // 
            this.ctxtMKopieren.Index = 3;
            this.ctxtMKopieren.Text = "Kopieren";
            this.ctxtMKopieren.Click += new System.EventHandler(this.ctxtMKopieren_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 4;
            this.menuItem5.Text = "-";
            // 
            // ctxtMNotieren
            // 
            this.ctxtMNotieren.Index = 5;
            this.ctxtMNotieren.Text = "Notieren";
            this.ctxtMNotieren.Click += new System.EventHandler(this.ctxtMNotieren_Click);
            // 
            // ctxtMErsetzen
            // 
            this.ctxtMErsetzen.Index = 6;
            this.ctxtMErsetzen.Text = "Ersetzen";
            this.ctxtMErsetzen.Click += new System.EventHandler(this.ctxtMErsetzen_Click);
            // 
            // printDoc
            // 
            this.printDoc.DocumentName = "TELLELOR";
            this.printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDoc_PrintPage);
            // 
            // printSetupDlg
            // 
            this.printSetupDlg.Document = this.printDoc;
            // 
            // printDlg
            // 
            this.printDlg.AllowSelection = true;
            this.printDlg.AllowSomePages = true;
            this.printDlg.Document = this.printDoc;
            // 
            // Hauptform
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(792, 534);
            this.Controls.Add(this.listView);
            this.Controls.Add(this.splitter);
            this.Controls.Add(this.tVwAlpha);
            this.Controls.Add(this.tBSymbolleiste);
            this.Controls.Add(this.statusBar);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.HauptMenu;
            this.Name = "Hauptform";
            this.Text = "TELLELOR";
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.Hauptform_Paint);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Hauptform_Closing);
            ((System.ComponentModel.ISupportInitialize)(this.sBPEintraege)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBPHoechsteSpNr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBPAusgewaehlt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sBPMeldung)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Windows Forms and the common file and print dialogs need a single-threaded apartment on
        /// the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Runs the message loop until the main form closes. The form's OnClosed then writes
            // the registry settings.
            Application.Run(new Hauptform());
        }

        #region Programmstart und -ende
        /// <summary>
        /// Sicherung der Fenstergroesse und -position
        /// </summary>
        /// <param name="ea"></param>
        protected override void OnMove(EventArgs ea)
        {
            base.OnMove(ea);

            // Ignored while maximized or minimized, so rectNormal keeps the bounds to restore.
            if (WindowState == FormWindowState.Normal)
            {
                rectNormal = DesktopBounds;
            }
        }

        protected override void OnResize(EventArgs ea)
        {
            base.OnResize(ea);
            // Same rule as OnMove, applied to size changes.
            if (WindowState == FormWindowState.Normal)
            {
                rectNormal = DesktopBounds;
            }
        }

        protected override void OnLoad(EventArgs ea)
        {
            // Returns null on the very first start, when the key does not exist yet.
            RegistryKey rkKey = Registry.CurrentUser.OpenSubKey(strRegKey);

            if (rkKey != null)
            {
                // Restores the window, flags and margins, and reopens the last file. Loading that
                // file also computes the highest DVD number.
                LoadRegistryInfo(rkKey);
                rkKey.Close();
            }
            else
            {
                // Without saved settings the list is empty. HoechsteDVDNr still runs to fill the
                // status bar with zeros and set the sort mark on the title column.
                HoechsteDVDNr();
            }
            base.OnLoad(ea);
            Invalidate();       // Paint (About-Abfrage) auch, wenn ein Fenstermanager die verdeckte Form nicht freilegt
        }

        protected override void OnClosed(EventArgs ea)
        {
            base.OnClosed(ea);

            // Opened for writing, and created if it is missing.
            RegistryKey rkKey = Registry.CurrentUser.OpenSubKey(strRegKey, true);
            if (rkKey == null)
            {
                rkKey = Registry.CurrentUser.CreateSubKey(strRegKey);
            }

            // Writes all settings on every close, including a close started by Application.Exit in
            // AboutZeigen.
            SaveRegistryInfo(rkKey);
            rkKey.Close();
        }

        protected virtual void SaveRegistryInfo(RegistryKey regkey)
        {
            // Stored as the enum's int value, which LoadRegistryInfo casts back.
            regkey.SetValue(strWinState, (int)WindowState);        // Fensterzustand
            regkey.SetValue(strLocationX, rectNormal.X);           // x-Pos. linker, oberer Ecke 
            regkey.SetValue(strLocationY, rectNormal.Y);           // y-Pos. 
            regkey.SetValue(strFensterHoehe, rectNormal.Height);   // Fensterhöhe
            regkey.SetValue(strFensterBreite, rectNormal.Width);   // Fensterbreite
            regkey.SetValue(strDateiPfad, strTELLELORPfad);       // DM-Datei zugewiesener Pfad
            regkey.SetValue(strDateiName, strTELLELORName);       // DM-Datei zugewiesener Name
            regkey.SetValue(strVersion,   strVersionsNr);          // Versions-Nr
            // Inverted here and inverted again on load, so the stored value says whether to show
            // the About box.
            regkey.SetValue(strAbout, !bAboutUnterdruecken);       // About-Abfrage
            regkey.SetValue(strLizenzOK, bLizenzOK);               // Lizenzbestimmungen akzeptiert
            // Booleans and strings are stored as text values. LoadRegistryInfo reads them back
            // with Convert.ToBoolean and Convert.ToString.
            regkey.SetValue(strToolTip, bToolTip);                 // Button-Tooltips einblenden
            regkey.SetValue(strDruckFormat, bHochFormat);          // Papierformat 
            regkey.SetValue(strSeitenGroesse, strPapierGroesse);   // Papiergröße
            regkey.SetValue(strRandOben,  nRandOben);              // oberer Seitenrand
            regkey.SetValue(strRandUnten, nRandUnten);             // unterer Seitenrand
            regkey.SetValue(strRandLinks, nRandLinks);             // linker Seitenrand
            regkey.SetValue(strRandRechts, nRandRechts);           // rechter Seitenrand


            regkey.Close();
        }

        /// <summary>
        /// Integer values fall back to the given defaults when missing. Missing booleans read as
        /// false through Convert.ToBoolean(null), and missing strings read as empty.
        /// </summary>
        protected virtual void LoadRegistryInfo(RegistryKey regkey)
        {
            // Fensterparameter zurücksetzen
            Left   = (int)regkey.GetValue(strLocationX, 100);          // x-Pos. linker, oberer Ecke 
            Top    = (int)regkey.GetValue(strLocationY, 100);          // y-Pos. 
            Height = (int)regkey.GetValue(strFensterHoehe, 100);       // Fensterhöhe
            Width  = (int)regkey.GetValue(strFensterBreite, 100);      // Fensterbreite
            // Enforces a minimum window size, so a missing or small stored size such as the 100 x
            // 100 default becomes 750 x 500.
            if (Height < 500) Height = 500;
            if (Width  < 750) Width  = 750;
            strTELLELORPfad  = Convert.ToString(regkey.GetValue(strDateiPfad));        // DM-Datei zugewiesener Pfad
            strTELLELORName  = Convert.ToString(regkey.GetValue(strDateiName));        // DM-Datei zugewiesener Name
            // A missing About value reads as false, which makes bAboutUnterdruecken true. The
            // version check below turns it back to false when the stored version is missing too.
            bAboutUnterdruecken =! Convert.ToBoolean(regkey.GetValue(strAbout));        // About-Abfrage
            bLizenzOK = Convert.ToBoolean(regkey.GetValue(strLizenzOK));                // Lizenzbestimmungen akzeptiert

            // A different or missing stored version resets consent and the About flag, so the
            // dialog appears on the first Paint.
            if (strVersionsNr != Convert.ToString(regkey.GetValue(strVersion)))
            {
                bLizenzOK = false;
                bAboutUnterdruecken = false; 
            }

            bToolTip = Convert.ToBoolean(regkey.GetValue(strToolTip));                  // Button-Tooltips einblenden
            // Set after Left, Top, Height and Width, so a window reopened maximized still restores
            // to the saved normal bounds.
            WindowState = (FormWindowState)regkey.GetValue(strWinState, 
                                                           (int)FormWindowState.Normal);// Fensterzustand

            // Druckseiten-Einrichtung
            bHochFormat        = Convert.ToBoolean(regkey.GetValue(strDruckFormat));    // Papierformat 
            strPapierGroesse   = Convert.ToString (regkey.GetValue(strSeitenGroesse));  // Papiergröße
            nRandOben          = (int)regkey.GetValue(strRandOben,  15);                // oberer Seitenrand
            nRandUnten         = (int)regkey.GetValue(strRandUnten, 15);                // unterer Seitenrand
            nRandLinks         = (int)regkey.GetValue(strRandLinks, 25);                // linker Seitenrand
            nRandRechts        = (int)regkey.GetValue(strRandRechts, 10);               // rechter Seitenrand 

            // Letztes mal benutzte TELLELORdatei laden
            strTELLELORDatei = strTELLELORPfad + "\\" + strTELLELORName;
            // Rebuilt from the stored path and name. If that file is gone, the list stays empty
            // and only the numbers and status bar are refreshed.
            if (File.Exists(strTELLELORDatei))
            {
                DateiLaden(strTELLELORDatei);
            }
            else
            {
                HoechsteDVDNr();
            }
        }

        private void Hauptform_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Programmstart
            if (bProgrammStart)
            {
                // The flag is cleared before the dialog opens because the modal dialog lets
                // further Paint events reach this handler. The About box therefore appears once,
                // over a visible main window.
                bProgrammStart = false;
                if (!bAboutUnterdruecken)
                {
                    AboutZeigen();
                }
            }
        }

        private void Hauptform_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs for every close request. In the save prompt, Cancel keeps the form open, Yes
            // saves before closing, and No discards.
            if (bTELLELORChanged)
            {
                DialogResult result = AenderungSpeichern();
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }
        #endregion

        #region Hilfe
        private void mnuHilfeAbout_Click(object sender, System.EventArgs e)
        {
            AboutZeigen();
        }

        /// <summary>
        /// Fills the About dialog from the current flags, centres it over the main window, and
        /// reads the checkbox and consent state back after it closes.
        /// </summary>
        private void AboutZeigen()
        {
            // About-Dialogbox zeigen
            dlgBoxAbout dlgAbout = new dlgBoxAbout();

            dlgAbout.lblVersion.Text = "Version " + strVersionsNr;
            dlgAbout.lblCopyright.Text = strCopyright;
            dlgAbout.chkPrgStart.Checked = bAboutUnterdruecken;
            dlgAbout.rbtnEinverstanden.Checked = bLizenzOK;

            // Fensterposition anpassen
            int nTopDiff = (Height - dlgAbout.Height) / 2;
            if (nTopDiff < 0)
            {
                nTopDiff = 0;
            }
            int nLeftDiff = (Width - dlgAbout.Width) / 2;
            if (nLeftDiff < 0)
            {
                nLeftDiff = 0;
            }
            dlgAbout.Top = Top + nTopDiff;
            dlgAbout.Left = Left + nLeftDiff;

            // Dialog zeigen
            dlgAbout.ShowDialog();
            bAboutUnterdruecken = dlgAbout.chkPrgStart.Checked;
            bLizenzOK = dlgAbout.rbtnEinverstanden.Checked;

            // Without consent the refusal is written at once and the application ends. OnClosed
            // later writes all settings again from the current fields.
            if (!bLizenzOK)
            {
                RegistryKey rkKey = Registry.CurrentUser.CreateSubKey(strRegKey);
                rkKey.SetValue(strLizenzOK, false);
                rkKey.SetValue("AboutZeigen", false);
                Application.Exit();
            }
        }

        private void mnuDateiBeenden_Click(object sender, System.EventArgs e)
        {
            TELLELORBeenden();
        }

        /// <summary>
        /// Asks about unsaved changes before calling Close. Close raises Closing, which checks
        /// bTELLELORChanged once more.
        /// </summary>
        private void TELLELORBeenden()
        {
            bool bSichern = true;
            if (bTELLELORChanged)
            {
                DialogResult result = AenderungSpeichern();
                if (result == DialogResult.Cancel)
                {
                    bSichern = false;
                }
            }
            if (bSichern)
            {
                Close();
            }
        }
        #endregion

        #region Import-, Exportmethoden
        /// <summary>
        /// Offers to save changes, resets the sort to titles, lets the user pick a text file and
        /// imports it. Any exception from WinVideoLaden is shown with its message. The list keeps
        /// whatever rows were read before the error.
        /// </summary>
        private void mnuImportiereWinVideo_Click(object sender, System.EventArgs e)
        {
            if (bTELLELORChanged && AenderungSpeichern() == DialogResult.Cancel)
            {
                return;
            }

            // Sortierung auf Standard einstellen
            SpaltenSortierer(0, true);

            OpenFileDialog opfDlg = new OpenFileDialog();

            opfDlg.InitialDirectory = strTELLELORPfad;
            opfDlg.Filter = "WinVideo (*.txt)|*.txt";
            try
            {
                if (System.Windows.Forms.DialogResult.OK == opfDlg.ShowDialog())
                {
                    WinVideoLaden(opfDlg.FileName);
                    StatusBarAnzeigen();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(String.Format
                    ("Fehler beim Laden der Datei:\n\n{0}", ex.Message));
            }
        }

        private void mnuDateienOeffnen_Click(object sender, System.EventArgs e)
        {
            DateiOeffnen();
        }

        private void mnuHilfeHilfe_Click(object sender, System.EventArgs e)
        {
            // This local shadows the field of the same name: the field holds the directory, and
            // the local holds the full path with the file name appended.
            string strHilfeDateiPfad = this.strHilfeDateiPfad + "/" + strHilfeDateiName;

            if (File.Exists(strHilfeDateiPfad))
            {
                Help.ShowHelp(this, strHilfeDateiPfad);
            }
            else
            {
                MessageBox.Show("Hilfedatei nicht gefunden! " + 
                                NZ + NZ + "Speichern Sie die Hilfedatei " + 
                                NZ + NZ + "     " + strHilfeDateiName + NZ + NZ +
                                "im Verzeichnis von "+ NZ +"TELLELOR.EXE", 
                                "TELLELOR - Hilfe");
            }
        }

        private void DateiOeffnen()
        {
            // Cancel in the save prompt aborts before any dialog opens. The title sort is restored
            // before loading so the new rows start from the standard order.
            if (bTELLELORChanged && AenderungSpeichern() == DialogResult.Cancel)
            {
                return;
            }

            // Sortierung auf Standard einstellen
            SpaltenSortierer(0, true);

            OpenFileDialog opfDlg = new OpenFileDialog();
            opfDlg.InitialDirectory = strTELLELORPfad;
            opfDlg.Filter = "Alle TELLELOR-Dateien (*.dlb, *.dlt)|*.dlb;*.dlt";
            if (System.Windows.Forms.DialogResult.OK == opfDlg.ShowDialog())
            {
                DateiLaden(opfDlg.FileName);
            }
        }

        /// <summary>
        /// Chooses the reader by extension: .dlb is binary and .dlt is text. Any other extension
        /// returns false without a message. Only on success does it make the file current, clear
        /// the change flag, recompute the highest numbers, remove duplicate categories and disable
        /// the selection tools.
        /// </summary>
        private bool DateiLaden(string Datei)
        {
            bool bErfolg = false;
            this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            if (Path.GetExtension(Datei) == ".dlb")
            {
                bErfolg = DateiBinaerLaden(Datei);
            }
            else
            {
                if (Path.GetExtension(Datei) == ".dlt")
                {
                    bErfolg = DateiTextaerLaden(Datei);
                }
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            if (bErfolg)
            {
                strTELLELORPfad = Path.GetDirectoryName(Datei);
                strTELLELORName = Path.GetFileName(Datei);
                strTELLELORDatei = strTELLELORPfad + "\\" + strTELLELORName;
                this.Text = "TELLELOR     " + Datei;
                bTELLELORChanged = false;
                HoechsteDVDNr();
                PruefeKategorien();
                // A freshly loaded list has no selection.
                SymbLeisteEnable(false);
            }
            return bErfolg;
        }

        /// <summary>
        /// Reads two objects in the order ListeBinaerSpeichern writes them: an ArrayList of
        /// ListViewItem, then an ArrayList of category strings. The list is cleared before reading,
        /// so a failed read leaves it empty or partly filled and also forgets the current file.
        /// </summary>
        private bool DateiBinaerLaden(string Datei)
        {
            bool bErfolg = false;
            listView.Items.Clear();
            try
            {
                FileStream Fs = File.Open(Datei, FileMode.Open, FileAccess.Read);
                BinaryFormatter aBF = new BinaryFormatter();
                // The binder decides which types the formatter resolves while deserializing.
                aBF.Binder = new ListenBinder();
                listView.Items.AddRange((ListViewItem[])(((ArrayList)
                                     aBF.Deserialize(Fs)).ToArray(typeof(ListViewItem))));
                // These categories are appended to the existing ones rather than replacing them.
                // DateiLaden removes the duplicates afterwards via PruefeKategorien.
                Kategorie.AddRange((ArrayList)aBF.Deserialize(Fs));
                Fs.Close();
                bErfolg = true;
            }
            catch
            {
                MessageBox.Show("Fehler beim Öffnen der Datei!", "Fehlermeldung");
                strTELLELORPfad = "";
                strTELLELORName = "";
                strTELLELORDatei = "";
                bErfolg = false;
            }
            return bErfolg;
        }

        /// <summary>
        /// Parses the text form line by line. Everything from '//' to the end of a line is dropped
        /// and blank lines are skipped. [Kategorien] clears the categories and switches to one
        /// category per line; [Filme] switches back to film rows. Reading starts in film mode.
        /// </summary>
        private bool DateiTextaerLaden(string Dateipfad)
        {
            bool bErfolg = false;
            bool bFilmListe = true;
            try
            {
                StreamReader steinput = File.OpenText(Dateipfad);
                listView.Items.Clear();
                string[] strSplit= new string[AnzahlSpalten];
                string[] strTeile;
                ListViewItem aLVI;
                char[] cTZ = { '|' };
                string strInput;
                strInput = steinput.ReadLine();

                // The first line must contain the marker that ListeTextaerSpeichern writes.
                // Otherwise nothing is loaded and the current file is forgotten.
                if (strInput.IndexOf("// TELLELOR") < 0)
                {
                    MessageBox.Show("Die gewählte Datei ist keine TELLELOR-Datei !" + nZ +
                                    "Öffnen der Datei wird abgebrochen.", "Fehler beim Öffnen");
                    steinput.Close();
                    listView.Items.Clear();
                    strTELLELORPfad = "";
                    strTELLELORName = "";
                    strTELLELORDatei = "";
                    bErfolg = false;
                    return bErfolg;
                }

                // The file is recorded here before the rows are read, and again by DateiLaden
                // after success.
                strTELLELORPfad = Path.GetDirectoryName(Dateipfad);
                strTELLELORName = Path.GetFileName(Dateipfad);
                strTELLELORDatei = strTELLELORPfad + "\\" + strTELLELORName;

                // The marker line itself also passes through the loop. Being a '//' comment, it
                // trims to empty and is skipped.
                while (strInput != null )
                {
                    strInput = strInput.Trim();
                    if (strInput.IndexOf("//", 0) >= 0)
                    {
                        strInput = strInput.Substring(0, strInput.IndexOf("//", 0));
                    }
                    if (strInput != "")
                    {
                        if (strInput == "[Kategorien]")
                        {
                            bFilmListe = false;
                            Kategorie.Clear();
                            strInput = steinput.ReadLine();
                            continue;
                        }
                        if (strInput == "[Filme]")
                        {
                            bFilmListe = true;
                            strInput = steinput.ReadLine();
                            continue;
                        }
                        if (bFilmListe)
                        {
                            // Splits into at most AnzahlSpalten parts, so any further '|' stays
                            // inside the last field. Example: 'Alien|12|1|Krimi' gives four parts;
                            // the loop fills the other three with empty strings and pads the
                            // numbers to '  12' and '  1'.
                            strTeile = strInput.Split(cTZ, AnzahlSpalten);
                            for (int i = 0; i < AnzahlSpalten; i++)
                            {
                                if (i <= strTeile.GetUpperBound(0))
                                {
                                    strSplit[i] = strTeile[i];
                                    if (i == 1)
                                    {
                                        // Padding gives the same fixed width that SpNrFormatieren
                                        // and the other loaders produce.
                                        strSplit[i] = strSplit[i].PadLeft(LaengeDVDNr);
                                    }
                                    if (i == 2)
                                    {
                                        strSplit[i] = strSplit[i].PadLeft(LaengeTitelNr);
                                    }
                                }
                                else
                                {
                                    strSplit[i] = "";
                                }
                            }
                            // Each row becomes an item with its text plus six subitems, keeping
                            // the seven-column shape that saving, printing and the number methods
                            // index into.
                            aLVI = listView.Items.Add(strSplit[0]);
                            for (int i = 1; i < AnzahlSpalten; i++)
                            {
                                aLVI.SubItems.Add(strSplit[i]);
                            }
                        }
                        else
                        {
                            Kategorie.Add(strInput);
                        }
                    }
                    strInput = steinput.ReadLine();
                }
                steinput.Close();
                bErfolg = true;
            }
            catch
            {
                MessageBox.Show("Fehler beim Öffnen der Datei!", "Fehlermeldung");
                strTELLELORPfad = "";
                strTELLELORName = "";
                strTELLELORDatei = "";
                bErfolg = false;
            }
            return bErfolg;
        }

        /// <summary>
        /// Imports a text export made of 'key = value' lines grouped into records. A Filmname line
        /// starts a record; CD-Nummer, Kategorie and Stars fill their columns; a line of asterisks
        /// adds the collected record as an item. Other keys and lines without '=' are ignored. The
        /// current file is forgotten, so the next save asks for a name.
        /// </summary>
        private void WinVideoLaden(string Dateipfad)
        {
            listView.Items.Clear();
            strTELLELORPfad = "";
            strTELLELORName = "";
            strTELLELORDatei = "";

            ListViewItem aLVI;
            string strInput;
            string[] strData = new string[AnzahlSpalten];
            int nSplit = AnzahlSpalten;

            int nTrenner = 0;
            string strTriline = "";

            StreamReader stdDVDListeW = new StreamReader(File.OpenRead(Dateipfad), System.Text.Encoding.UTF7);

            strInput = stdDVDListeW.ReadLine();

            // DVD-Datei testen
            if (strInput.IndexOf("Filmname") < 0)
            {
                MessageBox.Show("Die gewählte Datei ist keine WinVideo-Textdatei !" + nZ  +
                                "Importieren wird abgebrochen.", "Fehler beim Importieren");
                stdDVDListeW.Close();
                return;
            }

            // Daten-Import
            listView.Sorting = SortOrder.None;
            this.Text = strHauptFormText;
            Cursor = Cursors.WaitCursor;
            // Sorting is switched off and painting suspended while many items are added. Both are
            // restored after the loop, which then sorts the whole list once.
            listView.BeginUpdate();
            // The header line that was tested is not skipped. If it has the form 'Filmname = ...',
            // it opens the first record.
            while (strInput != null)
            {
                strInput = strInput.Trim();
                if (strInput != "")
                {
                    // A separator adds whatever the current record holds, and columns the record
                    // never set stay null. The last record is added only if a separator line
                    // follows it.
                    if (strInput.IndexOf("*****************") >= 0)
                    {
                        aLVI = listView.Items.Add(strData[0]);
                        for (int i = 1; i < nSplit; i++)
                        {
                            aLVI.SubItems.Add(strData[i]);
                        }
                    }
                    else
                    {
                        // Only the text after the first '=' becomes the value. The key tests
                        // search the whole line, value included, in the order Filmname, CD-Nummer,
                        // Kategorie, Stars, so the first keyword found decides the column.
                        nTrenner = strInput.IndexOf("=", 0);
                        if (nTrenner >= 0)
                        {
                            strTriline = strInput.Substring(nTrenner + 1);
                            strTriline = strTriline.Trim();
                            if (strInput.IndexOf("Filmname") >= 0)
                            {
                                // A new record starts empty and gets title number 1, formatted as
                                // '  1'.
                                Array.Clear(strData, 0, nSplit);
                                strData[0] = strTriline;
                                strData[2] = TiNrFormatieren("1");
                            }
                            else if (strInput.IndexOf("CD-Nummer") >= 0)
                            {
                                // Example: 'CD-Nummer = 0123' is stored as ' 123'.
                                strData[1] = SpNrFormatieren(strTriline);
                            }
                            else if (strInput.IndexOf("Kategorie") >= 0)
                            {
                                strData[3] = strTriline;
                            }
                            else if (strInput.IndexOf("Stars") >= 0)
                            {
                                strData[4] = strTriline;
                            }
                        }
                    }
                }
                strInput = stdDVDListeW.ReadLine();
            }
            stdDVDListeW.Close();
            Cursor = Cursors.Default;

            this.Text = "TELLELOR     " + Dateipfad;
            // The imported list exists only in memory, so it counts as changed.
            bTELLELORChanged = true;
            listView.Sorting = SortOrder.Ascending;
            listView.EndUpdate();
            // Also refreshes the status bar and restores the title sort.
            HoechsteDVDNr();
        }
        #endregion
 
        #region Anhängen Datei
        private void mnuDateiAnhaengen_Click(object sender, System.EventArgs e)
        {
            DateiAnhaengen();
        }

        /// <summary>
        /// Appends the entries of another file and renumbers them after the current highest DVD
        /// number. The selection is cleared first and each appended item is selected, so exactly
        /// the new entries end up selected. On success the list is marked changed.
        /// </summary>
        private bool DateiAnhaengen()
        {
            bool bErfolg = false;
            SpaltenSortierer(1, true);
            listView.SelectedItems.Clear();

            OpenFileDialog opfDlg = new OpenFileDialog();
            opfDlg.InitialDirectory = strTELLELORPfad;
            opfDlg.Filter = "Alle TELLELOR-Dateien (*.dlb, *.dlt)|*.dlb;*.dlt";
            if (System.Windows.Forms.DialogResult.OK == opfDlg.ShowDialog())
            {
                this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                if (Path.GetExtension(opfDlg.FileName) == ".dlb")
                {
                    bErfolg = DateiBinaerAnhaengen(opfDlg.FileName);
                }
                else
                {
                    if (Path.GetExtension(opfDlg.FileName) == ".dlt")
                    {
                        bErfolg = DateiTextaerAnhaengen(opfDlg.FileName);
                    }
                }
                this.Cursor = System.Windows.Forms.Cursors.Default;
                if (bErfolg)
                {
                    bTELLELORChanged = true;
                    HoechsteDVDNr();
                    PruefeKategorien();
                    // The appended entries are selected, so the selection tools are enabled.
                    SymbLeisteEnable(true);
                }
            }
            return bErfolg;
        }

        /// <summary>
        /// Reads the same two objects as DateiBinaerLaden. Each item gets a new DVD number counting
        /// up from the list's highest plus one, so a highest of 57 gives 58, 59 and 60 for three
        /// items. Title numbers are kept, and the categories are appended and later deduplicated by
        /// PruefeKategorien.
        /// </summary>
        private bool DateiBinaerAnhaengen(string Datei)
        {
            bool bErfolg = false;
            int  nRefDVDNr = HoechsteDVDNr() + 1;
            ListViewItem aLVI = new ListViewItem();
            ArrayList arrList = new ArrayList();

            try
            {
                FileStream Fs = File.Open(Datei, FileMode.Open, FileAccess.Read);
                BinaryFormatter aBF = new BinaryFormatter();
                aBF.Binder = new ListenBinder();
                arrList = (ArrayList)aBF.Deserialize(Fs);
                Kategorie.AddRange((ArrayList)aBF.Deserialize(Fs));
                Fs.Close();

                for (int i = 0; i < arrList.Count; i++)
                {
                    aLVI = (ListViewItem)arrList[i];
                    aLVI.SubItems[1].Text = nRefDVDNr.ToString().PadLeft(LaengeDVDNr);
                    nRefDVDNr++;
                    // The loop ends once the counter passes nDVDNrMax, so no appended entry gets a
                    // number above it.
                    if (nRefDVDNr > nDVDNrMax)
                    {
                        break;
                    }
                    aLVI = listView.Items.Add(aLVI);
                    aLVI.Selected = true;
                }
                bErfolg = true;
            }
            catch
            {
                MessageBox.Show("Fehler beim Anhängen der Datei!", "Fehlermeldung");
                bErfolg = false;
            }
            return bErfolg;
        }

        /// <summary>
        /// Uses the same parser as DateiTextaerLaden, with three differences. The list and
        /// categories are not cleared, and the current file stays the same. Each row's DVD number
        /// field is replaced by a running number after the current highest.
        /// </summary>
        private bool DateiTextaerAnhaengen(string Dateipfad)
        {
            bool bErfolg = false;
            bool bFilmListe = true;
            int nRefDVDNr = HoechsteDVDNr() + 1;
            try
            {
                StreamReader steinput = File.OpenText(Dateipfad);
                string[] strSplit= new string[AnzahlSpalten];
                string[] strTeile;
                ListViewItem aLVI;
                char[] cTZ = { '|' };
                string strInput;
                strInput = steinput.ReadLine();

                if (strInput.IndexOf("// TELLELOR") < 0)
                {
                    MessageBox.Show("Die gewählte Datei ist keine TELLELOR-Datei !" + nZ +
                                    "Öffnen der Datei wird abgebrochen.", "Fehler beim Öffnen");
                    steinput.Close();
                    bErfolg = false;
                    return bErfolg;
                }

                while (strInput != null)
                {
                    strInput = strInput.Trim();
                    if (strInput.IndexOf("//", 0) >= 0)
                    {
                        strInput = strInput.Substring(0, strInput.IndexOf("//", 0));
                    }
                    if (strInput != "")
                    {
                        if (strInput == "[Kategorien]")
                        {
                            bFilmListe = false;
                            strInput = steinput.ReadLine();
                            continue;
                        }
                        if (strInput == "[Filme]")
                        {
                            bFilmListe = true;
                            strInput = steinput.ReadLine();
                            continue;
                        }
                        if (bFilmListe)
                        {
                            strTeile = strInput.Split(cTZ, AnzahlSpalten);
                            for (int i = 0; i < AnzahlSpalten; i++)
                            {
                                if (i <= strTeile.GetUpperBound(0))
                                {
                                    strSplit[i] = strTeile[i];
                                    if (i == 1)
                                    {
                                        // The row's own DVD number is discarded in favour of the
                                        // running number.
                                        strSplit[i] = nRefDVDNr.ToString().PadLeft(LaengeDVDNr);
                                    }
                                    if (i == 2)
                                    {
                                        strSplit[i] = strSplit[i].PadLeft(LaengeTitelNr);
                                    }
                                }
                                else
                                {
                                    strSplit[i] = "";
                                }
                            }
                            aLVI = listView.Items.Add(strSplit[0]);
                            for (int i = 1; i < AnzahlSpalten; i++)
                            {
                                aLVI.SubItems.Add(strSplit[i]);
                            }
                            aLVI.Selected = true;

                            // Counts one per added row. The scan stops right after the row that
                            // received nDVDNrMax.
                            nRefDVDNr++;
                            if (nRefDVDNr > nDVDNrMax)
                            {
                                break;
                            }
                        }
                        else
                        {
                            Kategorie.Add(strInput);
                        }
                    }
                    strInput = steinput.ReadLine();
                }
                steinput.Close();
                bErfolg = true;
            }
            catch
            {
                MessageBox.Show("Fehler beim Anhängen der Datei!", "Fehlermeldung");
                bErfolg = false;
            }
            return bErfolg;
        }
        #endregion
        
        #region Neue Liste
        private void mnuDateiNeu_Click(object sender, System.EventArgs e)
        {
            NeueDatei();
        }

        /// <summary>
        /// Starts an empty, unnamed list after the save prompt. The new list is marked changed, so
        /// closing asks before discarding it. HoechsteDVDNr resets the numbers and status bar to
        /// zero.
        /// </summary>
        private void NeueDatei()
        {
            // Sortierung auf Standard einstellen
            SpaltenSortierer(0, true);
            if (bTELLELORChanged && AenderungSpeichern() == DialogResult.Cancel)
            {
                return;
            }
            listView.Items.Clear();
            strTELLELORPfad = "";
            strTELLELORName = "";
            strTELLELORDatei = "";
            this.Text = strHauptFormText;
            bTELLELORChanged = true;
            HoechsteDVDNr();
        }
        #endregion

        #region Speichern
        private void mnuDateiSpeichern_Click(object sender, System.EventArgs e)
        {
            DateiSpeichern();
        }

        private void DateiSpeichern()
        {
            // Reset because only SpeichernUnter may save just the selection. Save always writes
            // the whole list in title order.
            bAuswahlSpeichern = false;
            SpaltenSortierer(0, true);
            if (strTELLELORDatei == null || strTELLELORDatei.Length == 0)
            {
                SpeichernUnter();
            }
            else
            {
                ListeSpeichern(strTELLELORDatei);
            }
        }

        private void mnuDateiSpeichernUnter_Click(object sender, System.EventArgs e)
        {
            SpeichernUnter();
        }

        /// <summary>
        /// When entries are selected, it first asks whether only they should be saved, with No as
        /// the default. It then asks for a file name and saves through ListeSpeichern. Returns true
        /// only if the file was written.
        /// </summary>
        private bool SpeichernUnter()
        {
            bool bErfolg = false;

            int nAuswahl = listView.SelectedItems.Count;
            if ( nAuswahl != 0)
            {
                DialogResult result;
                result = MessageBox.Show("Es besteht zur Zeit eine Auswahl !" + NZ + NZ +
                                        "Soll nur diese Auswahl gespeichert werden?",
                                        "Auswahl speichern ?",
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Question,
                                         MessageBoxDefaultButton.Button2);
                if (result == DialogResult.Yes)
                {
                    bAuswahlSpeichern = true;
                }
                else
                {
                    bAuswahlSpeichern = false;
                }
            }

            SpaltenSortierer(0, true);
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.Title = "TELLELOR-Datei speichern";
            saveFileDlg.FileName = strProgrammName;
            saveFileDlg.AddExtension = true;
            saveFileDlg.DefaultExt = ".dlb";
            saveFileDlg.OverwritePrompt = true;
            saveFileDlg.Filter = "TELLELOR-Dateien (*.dlb, *.dlt)|*.dlb;*.dlt" +
                                 "|Binärdatei (*.dlb)|*.dlb" +
                                 "|Textdatei (*.dlt)|*.dlt";

            if (System.Windows.Forms.DialogResult.OK == saveFileDlg.ShowDialog())
            {
                try
                {
                    string strDatei = saveFileDlg.FileName;
                    // A name without an extension is saved in binary form, so 'Filme' becomes
                    // 'Filme.dlb'.
                    if (Path.GetExtension(strDatei) == "")
                    {
                        strDatei = strDatei + ".dlb";
                    }
                    strTELLELORName = Path.GetFileName(strDatei);
                    strTELLELORPfad = Path.GetDirectoryName(strDatei);
                    strTELLELORDatei = strTELLELORPfad + "\\" + strTELLELORName;
                    bErfolg = ListeSpeichern(strTELLELORDatei);
                }
                catch (Exception Ex)
                {
                    MessageBox.Show(String.Format
                            ("{0} Fehler beim Speichern der TELLELOR-Datei", Ex));
                    bErfolg = false;
                }
            }
            return bErfolg;
        }

        /// <summary>
        /// Removes duplicate categories, then writes the file in the form given by its extension.
        /// Only on success does it make the file current, update the title and status bar, and
        /// clear the change flag. Any extension other than .dlb or .dlt is refused with a message.
        /// </summary>
        private bool ListeSpeichern(string Datei)
        {
            bool bErfolg = false;
            PruefeKategorien();
            if (Path.GetExtension(Datei) == ".dlb")
            {
                bErfolg = ListeBinaerSpeichern(Datei);
            }
            else if (Path.GetExtension(Datei) == ".dlt")
            {
                bErfolg = ListeTextaerSpeichern(Datei);
            }
            else 
            {
                MessageBox.Show("Dateierweiterung:" + NZ + 
                                ">" + Path.GetExtension(Datei) + "<" + NZ + "falsch",
                                "Fehlermeldung");
                bErfolg = false;
            }
            if(bErfolg)
            {
                strTELLELORName = Path.GetFileName(Datei);
                strTELLELORPfad = Path.GetDirectoryName(Datei);
                strTELLELORDatei = Datei;
                this.Text = "TELLELOR     " + Datei;
                StatusBarAnzeigen();
                bTELLELORChanged = false;
            }
            return bErfolg;
        }

        /// <summary>
        /// Writes two serialized objects, the items as an ArrayList and then the categories.
        /// DateiBinaerLaden and DateiBinaerAnhaengen read them in exactly this order, so adding or
        /// reordering objects changes the file format. FileMode.Create replaces an existing file.
        /// </summary>
        private bool ListeBinaerSpeichern(string Datei)
        {
            bool bErfolg = false;
            try
            {
                BinaryFormatter aBF = new BinaryFormatter();
                FileStream Fs = File.Open(Datei, FileMode.Create, FileAccess.ReadWrite);

                if (!bAuswahlSpeichern)
                {
                    aBF.Serialize(Fs, new ArrayList(listView.Items));
                }
                else
                {
                    aBF.Serialize(Fs, new ArrayList(listView.SelectedItems));
                }
                aBF.Serialize(Fs, this.Kategorie);
                Fs.Close();
                bErfolg = true;
                bAuswahlSpeichern = false;
            }
            catch
            {
                MessageBox.Show("Fehler beim Speichern der Datei!", "Fehlermeldung");
                bErfolg = false;
            }
            return bErfolg;
        }

        /// <summary>
        /// Writes a comment header whose first line carries the marker the loaders check. Then come
        /// the sorted categories under [Kategorien], one '|'-separated row per film under [Filme],
        /// and a closing comment. Example row: 'Alien|  12|  1|Krimi|||', with three empty trailing
        /// fields.
        /// </summary>
        private bool ListeTextaerSpeichern(string Datei)
        {
            bool bErfolg = false;
            DateTime systemDatum = DateTime.Now;

            try
            {
                // false means an existing file is overwritten, not appended to.
                StreamWriter swoutput = new StreamWriter(Datei, false);
                string strZeile;
                strZeile = "// TELLELOR     Version " + strVersionsNr + "     " + strCopyright;
                swoutput.WriteLine(strZeile);
                strZeile = "// Sammlung :    DVD";
                swoutput.WriteLine(strZeile);
                strZeile = "// Version  :    " + strListenVersion;
                swoutput.WriteLine(strZeile);
                strZeile = "// Datum    :    " + systemDatum.ToShortDateString() + 
                           "     " + systemDatum.ToShortTimeString();
                swoutput.WriteLine(strZeile);
                strZeile = "";
                swoutput.WriteLine(strZeile);

                strZeile = "[Kategorien]";
                swoutput.WriteLine(strZeile);
                int nAnzahl = Kategorie.Count;
                Kategorie.Sort();
                for (int i = 0; i < nAnzahl; i++)
                {
                    strZeile = Kategorie[i].ToString();
                    swoutput.WriteLine(strZeile);
                }
                strZeile = "";
                swoutput.WriteLine(strZeile);

                strZeile = "[Filme]";
                swoutput.WriteLine(strZeile);

                // Selection-only saving writes listView.SelectedItems. Otherwise all items are
                // written in their current order, which callers set to the title sort.
                if (!bAuswahlSpeichern)
                {
                    nAnzahl = listView.Items.Count;
                }
                else
                {
                    nAnzahl = listView.SelectedItems.Count;
                }
                ListViewItem aLVI;
                for(int i = 0; i < nAnzahl; i++ )
                {
                    if (!bAuswahlSpeichern)
                    {
                        aLVI = listView.Items[i];
                    }
                    else
                    {
                        aLVI = listView.SelectedItems[i];
                    }
                    strZeile = "";
                    // Relies on every item having AnzahlSpalten texts. The padded numbers are
                    // written with their spaces.
                    for (int j = 0; j < AnzahlSpalten; j++)
                    {
                        strZeile = strZeile + aLVI.SubItems[j].Text;
                        if (j < AnzahlSpalten - 1)
                        {
                            strZeile = strZeile + DVDTZ;
                        }
                    }                   
                    swoutput.WriteLine(strZeile);
                }

                strZeile = "";
                swoutput.WriteLine(strZeile);
                strZeile = "// Ende";
                swoutput.WriteLine(strZeile);
                swoutput.Close();

                bErfolg = true;
                bAuswahlSpeichern = false;
            }
            catch
            {
                MessageBox.Show("Fehler beim Speichern der Datei!", "Fehlermeldung");
                bErfolg = false;
            }
            return bErfolg;
        }
        #endregion

        #region Auswahl
        private void mnuAuswahlAllesAuswaehlen_Click(object sender, System.EventArgs e)
        {
            listView.Focus();
            // Selecting items raises SelectedIndexChanged, which enables the selection tools and
            // updates the status bar.
            foreach (ListViewItem aLVI in listView.Items)
            {
                aLVI.Selected = true;
            }
        }

        private void mnuAuswahlAuswahlAufheben_Click(object sender, System.EventArgs e)
        {
            AuswahlAufheben();
        }

        private void AuswahlAufheben()
        {
            listView.Focus();
            // Clearing raises SelectedIndexChanged, which disables the selection-dependent tools
            // again.
            if (listView.SelectedItems.Count > 0)
            {
                listView.SelectedItems.Clear();
            }
        }
        #endregion

        #region Speichern abfragen
        private DialogResult AenderungSpeichern()
        {
            // Returns the answer to its callers: they go on after Yes or No and abort on Cancel.
            // Yes saves first through DateiSpeichern.
            DialogResult res = MessageBox.Show("Die Liste ist geändert worden!" + NZ + NZ +
                                               "Datei speichern?", "Listenänderung",
                                                MessageBoxButtons.YesNoCancel,
                                                MessageBoxIcon.Question,
                                                MessageBoxDefaultButton.Button1);
            if (res == DialogResult.Yes)
            {
                DateiSpeichern();
            }
            return res;
        }
        #endregion

        #region Kategorien prüfen
        /// <summary>
        /// Sorts the categories and removes adjacent duplicates, leaving each distinct text once.
        /// Example: Krimi, Krimi, Western. At nN = 1 the pair matches, one Krimi is removed, and nN
        /// steps back so the same position is compared again with its new neighbour.
        /// </summary>
        public void PruefeKategorien()
        {
            Kategorie.Sort();
            if (Kategorie.Count == 0)
            {
                return;
            }
            for (int nN = 1; nN < Kategorie.Count; nN++)
            {
                if (Kategorie[nN].ToString() == Kategorie[nN - 1].ToString())
                {
                    Kategorie.Remove(Kategorie[nN]);
                    nN--;
                }
            }
        }
        #endregion

        #region String-Methoden
        /// <summary>
        /// Returns the string with every non-digit removed, so 'CD 12a' gives '12' and a text
        /// without digits gives an empty string. i steps back after each removal because the next
        /// character moves into position i.
        /// </summary>
        private string NurZiffern(string strZ)
        {
            if (strZ == "")
            {
                return strZ;
            }
            for (int i = 0; i < strZ.Length; i++)
            {
                if (!Char.IsDigit(strZ, i))
                {
                    strZ = strZ.Remove(i, 1);
                    i--;
                }
            }
            return strZ;
        }
        #endregion

        #region SpaltenNr-Verwaltung
        /// <summary>
        /// Turns any text into a DVD number of at most LaengeDVDNr digits, clamps it to
        /// 1..nDVDNrMax and pads it. Example: 'Nr. 00123' becomes '00123', then the last four
        /// digits '0123', the value 123, and finally ' 123'. '0' gives '   1'.
        /// </summary>
        private string SpNrFormatieren(string S)
        {
            Int32 IS;
            S = NurZiffern(S);
            if (S.Length > LaengeDVDNr)
            {
                S = S.Substring(S.Length - LaengeDVDNr);
            }
            IS = Convert.ToInt32(S);
            if (IS > nDVDNrMax)
            {
                IS = nDVDNrMax;
            }
            if (IS < 1)
            {
                IS = 1;
            }
            S = IS.ToString().PadLeft(LaengeDVDNr);
            return S;
        }

        /// <summary>
        /// Same steps for title numbers, with LaengeTitelNr digits and range 1..999. '1' gives '
        /// 1', and '1234' keeps only '234'.
        /// </summary>
        private string TiNrFormatieren(string S)
        {
            int IS;
            S = NurZiffern(S);
            if (S.Length > LaengeTitelNr)
            {
                S = S.Substring(S.Length - LaengeTitelNr);
            }
            IS = Convert.ToInt32(S);
            if (IS > 999)
            {
                IS = 999;
            }
            if (IS < 1)
            {
                IS = 1;
            }
            S = IS.ToString().PadLeft(LaengeTitelNr);
            return S;
        }
        #endregion

        #region SpaltenSortierung
        private void listView_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            // Clicking the sorted column reverses the direction; any other column starts
            // ascending. Afterwards the list scrolls to its first row.
            if (e.Column == nSortSpalte)
            {
                bSortFolge = !bSortFolge;
            }
            else
            {
                bSortFolge = true;
            }
            SpaltenSortierer(e.Column, bSortFolge);
            if (listView.Items.Count > 0)
            {
                listView.EnsureVisible(0);
            }
        }

        /// <summary>
        /// Sorts by column Col (ascending when Auf is true) with a new ListViewItemComparer, marks
        /// the header and remembers the choice. The number lookups call it with column 1 and then
        /// 0, so after them the list is back on the title sort with nSortSpalte 0.
        /// </summary>
        public void SpaltenSortierer(int Col, bool Auf)
        {
            listView.ListViewItemSorter = new ListViewItemComparer(Col, Auf);
            listView.Sort();
            SpaltenkopfMarke(Col, Auf);
            this.nSortSpalte = Col;
            this.bSortFolge = Auf;
        }

        /// <summary>
        /// Removes one leading '&gt;' or '&lt;' from every header, then prefixes the sorted column
        /// with '&gt;' for ascending or '&lt;' for descending. 'Titel' becomes '&gt;Titel', and a
        /// second click turns it into '&lt;Titel'.
        /// </summary>
        private void SpaltenkopfMarke(int Kopf, bool Auf)
        {
            int nAnzahl = listView.Columns.Count;
            string strAuf = ">";
            string strAb = "<";
            string strText = "";

            for (int nn = 0; nn < nAnzahl; nn++)
            {
                strText = listView.Columns[nn].Text;

                // Aufwärts-, Abwatsmakierung entfernen
                if (strText.StartsWith(strAuf) || strText.StartsWith(strAb))
                {
                    strText = strText.Substring(1);
                }

                // Aufwärts-, Abwatsmakierung einfügen
                if (nn == Kopf)
                {
                    if (Auf)
                    {
                        strText = strAuf + strText;
                    }
                    else
                    {
                        strText = strAb + strText;
                    }
                }

                // Text in Spaltenkopf eintragen
                listView.Columns[nn].Text = strText;
            }
        }
        #endregion

        #region Anzeige
        private void listView_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            bool bAuswahl = true;
            if (listView.SelectedItems.Count == 0)
            {
                bAuswahl = false;
            }

            // The selection-dependent buttons and menu items follow whether anything is selected.
            SymbLeisteEnable(bAuswahl);

            sBPAusgewaehlt.Text = "Ausgewählt:  " + listView.SelectedItems.Count.ToString();
        }

        /// <summary>
        /// Switches the toolbar buttons and Bearbeiten/Auswahl menu items that act on selected
        /// entries. Input, file and print commands and the context menu are left as they are.
        /// </summary>
        private void SymbLeisteEnable(bool bN)
        {
            tbSLAendern.Enabled = bN;
            tbSLLoeschen.Enabled = bN;
            tbSLKopieren.Enabled = bN;
            tbSLNotieren.Enabled = bN;
            tbSLErsetzen.Enabled = bN;
            tBSLAuswahlAufheben.Enabled = bN;
        
            mnuBearbeitenAendern.Enabled    = bN;
            mnuBearbeitenLoeschen.Enabled   = bN;
            mnuBearbeitenKopieren.Enabled   = bN;
            mnuBearbeitenNotieren.Enabled   = bN;
            mnuBearbeitenErsetzen.Enabled   = bN;
            mnuAuswahlAuswahlAufheben.Enabled = bN;
        }

        /// <summary>
        /// Shows the item count, the highest DVD number and the selection count. It reads nDVDNr,
        /// so it runs after HoechsteDVDNr has set it, or at its end.
        /// </summary>
        private void StatusBarAnzeigen()
        {
            sBPEintraege.Text = "Einträge: " + listView.Items.Count.ToString();
            sBPHoechsteSpNr.Text = "Höchste DVD-Nr.: " + nDVDNr.ToString();
            sBPAusgewaehlt.Text = "Ausgewählt:  " + listView.SelectedItems.Count.ToString();
        }
        #endregion

        #region Importiere/Exportiere
        private void mnDateiExportiere_Click(object sender, System.EventArgs e)
        {
        }
        #endregion

        #region Filmnr./Titel-Nr.-Check
        /// <summary>
        /// Returns true when no entry has exactly this title. The comparison is case-sensitive and
        /// the stored title is not trimmed.
        /// </summary>
        public bool FilmtitelOk(string S)
        {
            // Test auf vorhandenen Filmtitel
            bool bFind = true;
            int nAnzahl = listView.Items.Count;
            for (int i = 0; i < nAnzahl; i++)
            {
                ListViewItem aLVI = listView.Items[i];
                if (S == aLVI.Text)
                {
                    bFind = false;
                    break;
                }
            }
            return bFind;
        }

        /// <summary>
        /// Returns true when no entry's DVD-number text equals S. The stored texts are padded, so S
        /// must be padded the same way, e.g. '  12' rather than '12'.
        /// </summary>
        private bool FilmNrOk(string S)
        {
            // Test auf vorhandene Filmnummer
            bool bFind = true;
            int nAnzahl = listView.Items.Count;
            for (int i = 0; i < nAnzahl; i++)
            {
                ListViewItem aLVI = listView.Items[i];
                if (S == aLVI.SubItems[1].Text)
                {
                    bFind = false;
                    break;
                }
            }
            return bFind;
        }
        #endregion

        // Funktion: wird aufgerufen, wenn in der Liste
        // "linke Maustaste angehoben" wird

        private void listView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
        }

        #region Ereignismethoden
        
        private void tBSymbolleiste_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // Maps the button's position to its action: 0 new, 1 open, 2 save, 3 save as, 4 print,
            // 5 input, 6 change, 7 delete, 8 copy, 9 note, 10 replace, 11 clear selection.
            // Inserting or moving a button in InitializeComponent shifts these numbers.
            switch (tBSymbolleiste.Buttons.IndexOf(e.Button))
            {
                case 0:
                {
                    NeueDatei();
                    return;
                }
                case 1:
                {
                    DateiOeffnen();
                    return;
                }
                case 2:
                {
                    DateiSpeichern();
                    return;
                }
                case 3:
                {
                    SpeichernUnter();
                    return;
                }
                case 4:
                {
                    Drucken();
                    return;
                }
                case 5:
                {
                    Eingabe(0);
                    return;
                }
                case 6:
                {
                    Eingabe(1);
                    return;
                }
                case 7:
                {
                    EintragLoeschen();
                    return;
                }
                case 8:
                {
                    Eingabe(2);
                    return;
                }
                case 9:
                {
                    Notieren();
                    return;
                }
                case 10:
                {
                    Ersetzen();
                    return;
                }
                case 11:
                {
                    AuswahlAufheben();
                    return;
                }
            }
        }

        private void ctxtMAendern_Click(object sender, System.EventArgs e)
        {
            // The context menu items call the same actions as the toolbar and the Bearbeiten menu.
            Eingabe(1);
        }

        private void ctxtMLoeschen_Click(object sender, System.EventArgs e)
        {
            EintragLoeschen();
        }

        private void ctxtMKopieren_Click(object sender, System.EventArgs e)
        {
            Eingabe(2);
        }

        private void ctxtMNotieren_Click(object sender, System.EventArgs e)
        {
            Notieren();
        }

        private void ctxtMErsetzen_Click(object sender, System.EventArgs e)
        {
            Ersetzen();
        }

        private void mnuBearbeitenEingabe_Click(object sender, System.EventArgs e)
        {
            Eingabe(0);
        }

        private void mnuBearbeitenAendern_Click(object sender, System.EventArgs e)
        {
            Eingabe(1);
        }

        private void mnuBearbeitenKopieren_Click(object sender, System.EventArgs e)
        {
            Eingabe(2);
        }

        private void mnuBearbeitenNotieren_Click(object sender, System.EventArgs e)
        {
            Notieren();
        }

        private void mnuBearbeitenErsetzen_Click(object sender, System.EventArgs e)
        {
            Ersetzen();
        }

        private void mnuBearbeitenLoeschen_Click(object sender, System.EventArgs e)
        {
            EintragLoeschen();
        }
        #endregion

        #region Eingabe
        //Modus:    0 = Eingabe
        //          1 = Ändern
        //          2 = Kopieren
        private void Eingabe(int Modus)
        {
           // Opens the entry dialog in the given mode, passing the column and note counts and this
           // form. After input or copy a new entry may hold a new highest number, so HoechsteDVDNr
           // refreshes the numbers and status bar. Changing an entry skips that step.
           if (Modus == 2)
           {
               SpaltenSortierer(0, true);      // Kopieren sortiert nach Titel: die Auswahl vorher in diese Folge
           }
           dlgEingabe aDlg = new dlgEingabe(Modus, AnzahlSpalten, AnzahlNotizen, this);
           aDlg.ShowDialog();
           if (Modus != 1)
           {
               HoechsteDVDNr();
           }
        }
        #endregion

        #region EintragLoeschen
        /// <summary>
        /// Deletes the selected entries after a Yes/No question that defaults to No. After a delete
        /// nothing is selected, so the selection tools are disabled. HoechsteDVDNr recomputes the
        /// highest number in either case.
        /// </summary>
        private void EintragLoeschen()
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            string strMeldung = "Eintrag";
            if (listView.SelectedItems.Count > 1)
            {
                strMeldung = "Einträge";
            }
            if (DialogResult.Yes == MessageBox.Show(strMeldung +
                                                    " wirklich löschen ?",
                                                    strMeldung + " löschen",
                                                    MessageBoxButtons.YesNo,
                                                    MessageBoxIcon.Question,
                                                    MessageBoxDefaultButton.Button2))
            {
                foreach (ListViewItem aLVI in listView.SelectedItems)
                {
                    listView.Items.Remove(aLVI);
                }
                SymbLeisteEnable(false);
                bTELLELORChanged = true;
            }
            else
            {
                SymbLeisteEnable(true);
            }
            HoechsteDVDNr();
        }
        #endregion

        #region DVDNr-Formatierer
        /// <summary>
        /// Finds the smallest unused DVD number by scanning the list sorted by number. Example: 1,
        /// 2, 3, 5 moves nRef to 4 and stops at 5, giving 4. 1, 1, 2 gives 3 because duplicates do
        /// not advance nRef, and an empty list gives 1. It also sets nDVDNr and resets nTitNr to 1.
        /// </summary>
        public int NaechsteFreieDVDNr()
        {
            SpaltenSortierer(1, true);
            int nRef = 1;
            int nFnd = 1;
            if (listView.Items.Count > 0)
            {
                for (int i = 0; i < listView.Items.Count; i++)
                {
                    // Convert.ToInt32 accepts the padding spaces around the number.
                    nFnd = Convert.ToInt32(listView.Items[i].SubItems[1].Text);
                    if (nRef == nFnd)
                    {
                        nRef++;
                    }
                    if (nRef < nFnd)
                    {
                        break;
                    }
                }
            }
            SpaltenSortierer(0, true);
            nDVDNr = nRef;
            nTitNr = 1;
            return nRef;
        }

        /// <summary>
        /// Sorts by DVD number, takes the DVD and title numbers of the last row as the highest,
        /// then returns to the title sort and refreshes the status bar. An empty list gives 0 for
        /// both numbers.
        /// </summary>
        public int HoechsteDVDNr()
        {
            int nRef = 0;
            int nTitRef = 0;
            SpaltenSortierer(1, true);
            if (listView.Items.Count > 0)
            {
                nRef = Convert.ToInt32(listView.Items[listView.Items.Count - 1].SubItems[1].Text);
                nTitRef = Convert.ToInt32(listView.Items[listView.Items.Count - 1].SubItems[2].Text);
            }
            SpaltenSortierer(0, true);
            nDVDNr = nRef;
            nTitNr = nTitRef;
            StatusBarAnzeigen();
            return nRef;
        }

        /// <summary>
        /// Returns true when the number is not used yet. Parsed values are compared, so padding
        /// does not matter and '12' matches '  12'.
        /// </summary>
        public bool DVDNrOk(string strDVDNr)
        {
            bool bFind = true;
            int nStartNr = Convert.ToInt32(strDVDNr);
            foreach (ListViewItem aLVI in listView.Items)
            {
                if (nStartNr == Convert.ToInt32(aLVI.SubItems[1].Text))
                {
                    bFind = false;
                    break;
                }
            }
            return bFind;
        }

        /// <summary>
        /// Returns true when no entry has both this DVD number and this title number.
        /// </summary>
        public bool TitelNrOk(string strDVDNr, string strTNr)
        {
            bool bFind = true;
            int nStartNr = Convert.ToInt32(strDVDNr);
            int nTitNr = Convert.ToInt32(strTNr);
            foreach (ListViewItem aLVI in listView.Items)
            {
                if ((nStartNr == Convert.ToInt32(aLVI.SubItems[1].Text)) &&
                    (nTitNr == Convert.ToInt32(aLVI.SubItems[2].Text)))
                {
                    bFind = false;
                    break;
                }
            }
            return bFind;
        }
        #endregion

        #region TitelNr-Formatierer
        /// <summary>
        /// Finds the first free title number on a DVD. With the list sorted by column 2, entries of
        /// that DVD are counted, and while the count equals the stored title number the numbers
        /// have no gap. Example: titles 1, 2, 4 on DVD 12. The count reaches 3, which is below 4,
        /// so it steps back to 2 and the result is 3. A duplicate number makes the count exceed the
        /// stored one, and it steps back too.
        /// </summary>
        public string NaechsteTitelNr(string strDVDNr)
        {
            int nRefDVDNr = Convert.ToInt32(strDVDNr);
            int nFndDVDNr = 0;
            int nTitNr = 0;
            int nAnzahl = 0;
            string strTitelNr = "";

            SpaltenSortierer(2, true);

            foreach (ListViewItem aLVI in listView.Items)
            {
                nFndDVDNr = Convert.ToInt32(aLVI.SubItems[1].Text);
                // The loop ends at the first entry with a larger DVD number.
                if (nRefDVDNr <= nFndDVDNr)
                {
                    if (nRefDVDNr < nFndDVDNr)
                    {
                        break;
                    }
                    else if (nRefDVDNr == nFndDVDNr)
                    {
                        nTitNr++;
                        nAnzahl = Convert.ToInt32(aLVI.SubItems[2].Text);
                        if (nTitNr != nAnzahl)
                        {
                            if (nTitNr < nAnzahl)
                            {
                                nTitNr--;
                                break;
                            }
                            else if (nTitNr > nAnzahl)
                            {
                                nTitNr--;
                            }
                        }
                    }
                }
            }
            nTitNr++;
            // Padded to the title-number width, so 3 becomes '  3'.
            strTitelNr = nTitNr.ToString().PadLeft(LaengeTitelNr);
            SpaltenSortierer(0, true);
            nDVDNr = nRefDVDNr;
            // this.nTitNr is the field; the local nTitNr in this method shadows it.
            this.nTitNr = nTitNr;
            return strTitelNr;
        }

        /// <summary>
        /// Returns the next copy number for a title. In title order it reads entries named title,
        /// marker and number. The numbers must run 1, 2, 3 without a gap, and the first gap ends
        /// the scan. Copies 1, 2 and 4 give 3; no copies give 1.
        /// </summary>
        public int NaechsteKopieNummer(string strTitelS)
        {
            int nRef = 0;
            int nFind = 0;
            int nVorher = 0;
            string strNummer = "";

            SpaltenSortierer(0, true);

            foreach (ListViewItem aLVI in listView.Items)
            {
                nFind = aLVI.Text.IndexOf(strKopietext);
                if (nFind >= 0)
                {
                    if (strTitelS == aLVI.Text.Substring(0, nFind))
                    {
                        // Skips seven characters of the marker. The remaining space before the
                        // number is accepted by Convert.ToInt32.
                        strNummer = aLVI.Text.Substring(nFind + 7);
                        nRef = Convert.ToInt32(strNummer);
                        if ((nRef - nVorher) != 1)
                        {
                            break;
                        }
                        nVorher = nRef;
                    }
                }
            }
            nVorher++;
            return nVorher;
        }
        #endregion

        #region ToolBar-/Kontext-Methoden

        /// <summary>
        /// Copies every column text of the first selected entry into astrNotiz, where it stays
        /// until the next Notieren. Without a selection nothing is copied.
        /// </summary>
        private void Notieren()
        {
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }
            for (int j = 0; j < AnzahlSpalten; j++)
            {
                astrNotiz[j] = listView.SelectedItems[0].SubItems[j].Text;
            }
        }

        private void Ersetzen()
        {
            // The replace dialog opens only when at least one entry is selected.
            if (listView.SelectedItems.Count == 0)
            {
                return;
            }

            dlgErsetzen dlgErsetz = new dlgErsetzen(AnzahlSpalten, AnzahlNotizen, this);
            dlgErsetz.ShowDialog();
        }
        #endregion

        #region Drucken
        private void mnDateiDrucken_Click(object sender, System.EventArgs e)
        {
            Drucken();
        }

        /// <summary>
        /// A first Print with bPrintGrafikEinstellen set runs one PrintPage that only measures the
        /// rows per page for the current margins, then cancels. The page count computed from it is
        /// offered in the print dialog, and a second Print produces the real output.
        /// </summary>
        private void Drucken()
        {
            if (listView.SelectedItems.Count > 0)
            {
                DialogResult result = MessageBox.Show("Es besteht zur Zeit eine Auswahl!" + NZ +
                                                      "Wenn Sie alles drucken wollen, dann" + NZ +
                                                      "müssen Sie diese Auswahl vorher aufheben." + 
                                                      NZ + NZ + "Nur diese Auswahl drucken?",
                                                      "Drucken einer Auswahl",
                                                      MessageBoxButtons.YesNo,
                                                      MessageBoxIcon.Question,
                                                      MessageBoxDefaultButton.Button1);
                // No ends printing completely; to print everything, the selection must be cleared
                // first.
                if (result == DialogResult.No)
                {
                    return;
                }
            }
            printDlg.AllowSomePages = true;
                                      
            // Seitenränder einstellen
			System.Drawing.Printing.Margins aMargin = printDoc.DefaultPageSettings.Margins;
			// The stored margins are applied before the measuring pass, so both passes see the
			// same page layout.
			aMargin.Bottom = nRandUnten;
			aMargin.Top    = nRandOben;
			aMargin.Left   = nRandLinks;
			aMargin.Right  = nRandRechts;

            // Auswahl drucken ?
            if (listView.SelectedItems.Count == 0)
            {
                bDruckeAuswahl = false;
                nDruckZeilen = listView.Items.Count;
            }
            else
            {
                bDruckeAuswahl = true;
                nDruckZeilen = listView.SelectedItems.Count;
            }

            // Für PageSetup
            bPrintGrafikEinstellen = true;            // erstmal die Grafiken für Einstellung zeigen
            printDoc.Print();
            // Example: 130 rows at 59 rows per page give ceiling(2.2) = 3 pages.
            nDruckSeiten = (int)Math.Ceiling((float)nDruckZeilen / nZeilenProSeite);
            nMaxDruckSeiten = nDruckSeiten;
            printDlg.PrinterSettings.MaximumPage = nDruckSeiten;
            printDoc.DocumentName = strTELLELORName;

            printDlg.PrinterSettings.FromPage = 1;
            printDlg.PrinterSettings.ToPage   = nDruckSeiten;

            if (DialogResult.OK == printDlg.ShowDialog())
            {
                switch (printDlg.PrinterSettings.PrintRange)
                {
                    // Selection means the same as all pages here, because bDruckeAuswahl already
                    // limits the rows to the selection.
                    case PrintRange.Selection:
                    case PrintRange.AllPages:
                        nDruckStartSeite = 1;
                        bSeitenAuswahl = false;
                        break;
                    case PrintRange.SomePages:
                        nDruckStartSeite = printDlg.PrinterSettings.FromPage;
                        // Example: pages 2 to 4 give a start of 2 and 3 pages.
                        nDruckSeiten = printDlg.PrinterSettings.ToPage - nDruckStartSeite + 1;
                        bSeitenAuswahl = true;
                        break;
                    default:
                        break;
                }
                nDruckSeite = nDruckStartSeite;
                strDruckVonDatei = strTELLELORName;
                printDoc.Print();
            }
        }

        /// <summary>
        /// Prints one page of rows, starting at row (nDruckSeite - 1) * nZeilenProSeite, with a
        /// header, a footer and two rules. Row and column sizes are measured anew on every call
        /// from the page's margin bounds and the font.
        /// </summary>
        private void printDoc_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            StringFormat format = new StringFormat();
            RectangleF boundsPage = e.MarginBounds;

            fZeilenHoehe = font.GetHeight(e.Graphics);
                
            // The negative inflation shrinks the text area by 1.5 line heights at the top and at
            // the bottom, leaving room for the header and footer. Example: a margin height of 1000
            // with a line height of 16 leaves 952, which is 59 rows.
            RectangleF boundsText = RectangleF.Inflate(boundsPage, 0, -1.5f * fZeilenHoehe);
            nZeilenProSeite = (int)Math.Floor(boundsText.Height / fZeilenHoehe);
            
            // Zeilenbreite auf Textbreite setzen
            fZeilenBreite = boundsText.Width;

            fTextBreite  = fZeilenBreite;
            fTextHoehe   = boundsText.Height;

                  // Kategorie
            float fBreite1 = fZeilenBreite - 
                             Tabulator[0] -
                             Tabulator[1] -
                             Tabulator[2] ; 
                  // Titel
            float fBreite2 = fZeilenBreite -
                             Tabulator[0] -
                             Tabulator[1] ;
            // Each column's width is what remains of the line from that column on, capped at its
            // tab width. For a line width of 709, DVD gets 39.4, title number 31.5 and title
            // 432.8. The category gets 709 - 503.7 = 205.3.
            if (fBreite2 > Tabulator[2])
            {
                fBreite2 = Tabulator[2];
            }
                  // T-Nr.
            float fBreite3 = fZeilenBreite -
                             Tabulator[0];
            if (fBreite3 > Tabulator[1])
            {
                fBreite3 = Tabulator[1];
            }
            float fBreite4 = fZeilenBreite;
            if (fBreite4 > Tabulator[0])
            {
                fBreite4 = Tabulator[0];
            }
                               
            /*-------------------------------------------------*/
            if (bPrintGrafikEinstellen)
            {
                // In the measuring pass from Drucken, the sizes are known at this point, so the
                // pass stops before drawing. The flag is cleared so the next Print draws.
                bPrintGrafikEinstellen = false;
                e.HasMorePages = false;
                e.Cancel = true;
                return;
            }
            /*----------------------------------------------------*/

            if (fBreite2 < 80)
            {
                // A title column under 80, or fewer than 5 rows per page, stops the print with a
                // message.
                MessageBox.Show("Seite ist für einen Ausdruck zu schmal!" + NZ + NZ +
                                "Anderes Papierformat oder" + NZ +
                                "andere Seitenränder wählen",
                                "Seitenbreite zu schmal!");
                e.HasMorePages = false;
                e.Cancel = true;
                return;
            }
            if (nZeilenProSeite < 5)
            {
                MessageBox.Show("Seitenhöhe ist für einen Ausdruck zu gering!" + NZ + NZ +
                                "Anderes Papierformat oder" + NZ +
                                "andere Seitenränder wählen",
                                "Seitenhöhe zu gering!");
                e.HasMorePages = false;
                e.Cancel = true;
                return;
            }

            //Zeichenfolge horizontal ausrichten
            format.SetTabStops(0, Tabulator);
            // The tab stops from Tabulator place the columns. NoWrap with word trimming keeps each
            // row on one line.
            format.FormatFlags = StringFormatFlags.NoWrap;
            format.Trimming = StringTrimming.Word;

            bool bGekuerzt     = false;
            string strS        = "";
            string strLeer     = "  ";
            strDruckText       = "";

            // Example: page 3 at 59 rows per page starts at row 118.
            int nStart = (nDruckSeite - 1) * nZeilenProSeite;

            int nLoopCount = 0;
            int j;

            // Rows come from listView.SelectedItems or listView.Items according to bDruckeAuswahl.
            // The loop ends after nZeilenProSeite rows or at the last row.
            for (int i = nStart; i < nDruckZeilen; i++)
            {
                // Filmnummer
                if (bDruckeAuswahl)
                {
                    strS = listView.SelectedItems[i].SubItems[1].Text.Trim();
                }
                else
                {
                    strS = listView.Items[i].SubItems[1].Text.Trim();
                }

                // This loop has an empty body. It left-pads the number one space at a time while
                // the text with two more spaces would still be narrower than the column, so
                // numbers end up right-aligned just before the next tab.
                for (j = strS.Length; e.Graphics.MeasureString(strS.PadLeft(j + 2), font).Width < fBreite4; 
                    strS = strS.PadLeft(++j)) ;
                strDruckText = strDruckText + strS + TZ;
                
                // Titelnummer
                if (bDruckeAuswahl)
                {
                    strS = listView.SelectedItems[i].SubItems[2].Text.Trim();
                }
                else
                {
                    strS = listView.Items[i].SubItems[2].Text.Trim();
                }
                for (j = strS.Length; e.Graphics.MeasureString(strS.PadLeft(j + 2), font).Width < fBreite3; 
                    strS = strS.PadLeft(++j)) ;
                strDruckText = strDruckText + strS + TZ;
                
                // Titel
                if (fBreite2 > 40)
                {
                    if (bDruckeAuswahl)
                    {
                        strS = listView.SelectedItems[i].SubItems[0].Text.Trim();
                    }
                    else
                    {
                        strS = listView.Items[i].SubItems[0].Text.Trim();
                    }
                    // The title gets two leading spaces as a gap and is cut to 53 characters. It
                    // is then shortened one character at a time until it fits, and a shortened
                    // title has its last three characters replaced by '...'.
                    strS = strLeer + strS;
                    int nMaxText = 53;
                    if (strS.Length > nMaxText)
                    {
                        strS = strS.Substring(0, nMaxText);
                    }
                    
                    bGekuerzt = false;
                    if (e.Graphics.MeasureString(strS, font).Width > fBreite2)
                    {
                        bGekuerzt = true;
                        while (e.Graphics.MeasureString(strS, font).Width > fBreite2)
                        {
                            strS = strS.Remove(strS.Length - 1, 1);
                        }
                    }
                    if (bGekuerzt)
                    {
                        strS = strS.Remove(strS.Length - 3, 3);
                        strS = strS + "...";
                    }

                    strDruckText = strDruckText + strS + TZ;
                }

                // Kategorie
                if (fBreite1 > 40)
                {
                    if (bDruckeAuswahl)
                    {
                        strS = listView.SelectedItems[i].SubItems[3].Text.Trim();
                    }
                    else
                    {
                        strS = listView.Items[i].SubItems[3].Text.Trim();
                    }
                    strS = strLeer + strS;
                    // The category goes through the same steps, with a limit of 24 characters.
                    int nMaxText = 24;
                    if (strS.Length > nMaxText)
                    {
                        strS = strS.Substring(0, nMaxText);
                    }
                    bGekuerzt = false;
                    if (e.Graphics.MeasureString(strS, font).Width > fBreite1)
                    {
                        bGekuerzt = true;
                        while (e.Graphics.MeasureString(strS, font).Width > fBreite1)
                        {
                            strS = strS.Remove(strS.Length - 1, 1);
                        }
                    }
                    if (bGekuerzt)
                    {
                        strS = strS.Remove(strS.Length - 3, 3);
                        strS = strS + "...";
                    }
                    strDruckText = strDruckText + strS + TZ;
                }

                strDruckText += NZ;

                nLoopCount++;
                if (nLoopCount >= nZeilenProSeite)
                {
                    break;
                }
            }

            // Zeilen + Linie in den Seitenbereich einfügen
            e.Graphics.DrawString(strDruckText, font, brush, boundsText, format);
            
            // Kopftext in die Seite einfügen
            strDruckText = strProgrammName;
            // The same StringFormat is realigned for each corner text within the full margin
            // bounds. The program name goes top left, the file name top right, the date bottom
            // left and the page numbers bottom right.
            format.LineAlignment = StringAlignment.Near;
            format.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(strDruckText, font, brush, boundsPage, format);
 
            // Text rechts einfügen
            strDruckText = strDruckVonDatei;
            if (bDruckeAuswahl)
            {
                strDruckText = "Auswahl aus " + strDruckText;
            }
            // The two prefixes stack, giving e.g. 'Seitenauswahl aus Auswahl aus liste.dlb' when a
            // page range of a selection is printed.
            if (bSeitenAuswahl)
            {
                strDruckText = "Seitenauswahl aus " + strDruckText;
            }
            format.LineAlignment = StringAlignment.Near;
            format.Alignment = StringAlignment.Far;
            e.Graphics.DrawString(strDruckText, font, brush, boundsPage, format);
 
            // Voletzte Zeile: Datum
            strDruckText = "Ausdruck vom " + DateTime.Today.ToShortDateString();
            format.LineAlignment = StringAlignment.Far;
            format.Alignment = StringAlignment.Near;
            e.Graphics.DrawString(strDruckText, font, brush, boundsPage, format);

            // Letzte Zeile: Seitenanzahl mit Text
            strDruckText = "Seite " + nDruckSeite.ToString().PadLeft(3) + 
                           " von " + nMaxDruckSeiten.ToString().PadLeft(3);
            // Page numbers are padded to three characters, as in 'Seite   2 von   5'. The total is
            // the full page count even for a page range.
            if (bSeitenAuswahl)
            {
                strDruckText = "Seitenauswahl:   " + strDruckText;
            }
            format.LineAlignment = StringAlignment.Far;
            format.Alignment = StringAlignment.Far;
            e.Graphics.DrawString(strDruckText, font, brush, boundsPage, format);
            
            // The rules sit just below the header line and just above the footer line.
            float fPos = boundsPage.Y + 1.1F * fZeilenHoehe;
            e.Graphics.DrawLine(pen, boundsPage.X, fPos, 
                                     boundsPage.X + boundsPage.Width, fPos);
            
            fPos = boundsPage.Bottom - 1.0F * fZeilenHoehe;
            e.Graphics.DrawLine(pen, boundsPage.X, fPos, boundsPage.X + boundsPage.Width, fPos);
            
            nDruckSeite++;
            // Example: a start of 2 with 3 pages prints pages 2, 3 and 4. After page 4,
            // nDruckSeite is 5 and printing ends.
            e.HasMorePages = (nDruckSeite <= nDruckStartSeite + nDruckSeiten - 1);
        }

        /// <summary>
        /// Loads the stored margins and orientation into the page setup dialog, then reads them
        /// back into the fields that SaveRegistryInfo stores. Drucken applies the same margin
        /// fields before each print.
        /// </summary>
        private void mnuDateiSeiteEinrichten_Click(object sender, System.EventArgs e)
        {
			System.Drawing.Printing.Margins aMargin = printDoc.DefaultPageSettings.Margins;

            // Separat gespeicherte Seitenränder zuweisen
            aMargin.Bottom = nRandUnten;
            aMargin.Top    = nRandOben;
            aMargin.Left   = nRandLinks;
            aMargin.Right  = nRandRechts;

            printSetupDlg.PageSettings.Landscape = !bHochFormat;        // Papierformat in den Dialog schreiben
            printSetupDlg.ShowDialog();                                 // Dialog anzeigen (rechnet selbst in mm um)
            aMargin = printDoc.DefaultPageSettings.Margins;             // Seitenränder abfragen

            // Seitenränder separat speichern
            nRandUnten  = aMargin.Bottom;
            nRandOben   = aMargin.Top;
            nRandLinks  = aMargin.Left;
            nRandRechts = aMargin.Right;
            bHochFormat = !printSetupDlg.PageSettings.Landscape;        //Papierformat speichern
            strPapierGroesse = printSetupDlg.PageSettings.PaperSize.PaperName; // Papiergrößenbezeichnung speichern
        }
        #endregion

        #region AlphaNavigation
        private void tVwAlpha_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            // A normal selection starts a new search with the node text as the only search word.
            arrLTrView.Clear();
            arrLTrView.Add(tVwAlpha.SelectedNode.Text);
            tVwAlpha_FirstSort();
        }

        //Anfangsregulierer
        private void tVwAlpha_FirstSort()
        {
            // Chooses the column to search. Digits of 100 and above search DVD numbers, while 0
            // and 1 search titles. Letters search the current column unless it is a number column.
            // Other texts such as '-' keep the current column, with the title-number column mapped
            // to the DVD-number column. Example: when sorted by category, 'K' jumps to the first
            // category starting with K.
            int nSpalte = nSortSpalte;
            if (nSpalte == 2)
            {
                nSpalte = 1;
            }
            int nItems = listView.Items.Count - 1;
            string strS = arrLTrView[0].ToString();
            tVwAlpha_Meldung();
            if (!Char.IsLetter(strS[0]))
            {                               // wenn kein Buch-Stabe
                if (Char.IsDigit(strS[0]))  // sondern ne Ziffer ist
                {
                    // Parses the whole node text; only the tree's number nodes reach this line.
                    if (Convert.ToInt32(strS) >= 100) // und der String größer als 100
                    {
                        nSpalte = 1;
                    }
                    else
                    {
                        nSpalte = 0;
                    }
                }
            }
            else
            {
                if (nSpalte == 1)
                {
                    nSpalte = 0;
                }
            }
            SpaltenSortierer(nSpalte, true);
            string strV = "";
            if (nItems >= 0)
            {
                // Scrolling to the last row first makes the later EnsureVisible scroll back up,
                // which leaves the match at the top of the view.
                listView.EnsureVisible(nItems);
                foreach (ListViewItem aLVI in listView.Items)
                {
                    strV = aLVI.SubItems[nSpalte].Text.Trim();
                    // A case-sensitive prefix match on the trimmed text. The list is sorted
                    // ascending, so the first hit is the first matching row in order.
                    if (strV.IndexOf(strS) == 0)
                    {
                        listView.EnsureVisible(aLVI.Index);
                        break;
                    }
                }
            }
        }

        //Shiftregulierer
        private void tVwAlpha_BeforeSelect(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            // With Shift held, the tree selection is cancelled so the first search word stays
            // selected, and the node's text is added as a further search word.
            if (bShift)
            {
                e.Cancel = true;
                arrLTrView.Add(e.Node.Text);
                tVwAlpha_ShiftSort();
            }
        }

        private void tVwAlpha_Meldung()
        {
            // Shows the search words in the status bar, e.g. 'Suche:  Die L'.
            sBPMeldung.Text = "Suche: ";
            foreach (string s in arrLTrView)
            {
                sBPMeldung.Text += " " + s;
            }
        }

        /// <summary>
        /// Looks in title order for the first title whose first word starts with search word 0 and
        /// whose following capitalised words start with the remaining search words in turn.
        /// Lower-case words in between are skipped. Example: the words 'Die' and 'L' match 'Die
        /// kleine Lok'. With a single word, the first title in the block that has more than one
        /// word is shown.
        /// </summary>
        private void tVwAlpha_ShiftSort()
        {
            if (bShift)
            {
                int nItems = listView.Items.Count - 1;
                SpaltenSortierer(0, true);
                string strS = "";
                bool bG = false;
                tVwAlpha_Meldung();
                if (nItems >= 0)
                {
                    int nOff;
                    bool bF;
                    int i;
                    foreach (ListViewItem aLVI in listView.Items)
                    {
                        strS = aLVI.SubItems[0].Text.Trim();
                        nOff = (strS.IndexOf(arrLTrView[0].ToString()));
                        // Rows starting with word 0 form one block in title order, and the scan
                        // stops at the first row after that block.
                        if (nOff == 0)
                        {
                            bG = true;
                        }
                        else if (bG)
                        {
                            break;
                        }
                        if (bG)
                        {
                            strS = EntferneErstesWort(strS);
                            if (strS == "")
                            {
                                continue;
                            }
                            bF = false;
                            if (arrLTrView.Count == 1)
                            {
                                bF = true;
                            }
                            if (arrLTrView.Count > 1)
                            {
                                for (i = 1; i < arrLTrView.Count; i++)
                                {
                                    // Lower-case words before the next word to compare are
                                    // skipped, so 'kleine Lok' becomes 'Lok'.
                                    strS = EntferneKleineWoerter(strS);
                                    if (strS == "")
                                    {
                                        bF = false;
                                        break;
                                    }
                                    if (strS.IndexOf(arrLTrView[i].ToString()) == 0)
                                    {
                                        bF = true;
                                    }
                                    else
                                    {
                                        bF = false;
                                        break;
                                    }
                                    strS = EntferneErstesWort(strS);
                                }
                            }
                            if (bF)
                            {
                                // Scrolling to the end first makes the match appear at the top of
                                // the view.
                                listView.EnsureVisible(nItems);
                                listView.EnsureVisible(aLVI.Index);
                                break;
                            }
                        }
                    }
                }
            }
        }

        // Mausclick auf TreeNode
        private void tVwAlpha_NodeMouseClick(object sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Handles clicks on the node that is already selected, which do not produce a new
            // selection. With Shift the click adds the word; otherwise the search restarts with
            // it. tVwAlpha_ShiftSort then runs but acts only while Shift is held.
            if (e.Node.IsSelected)
            {
                if (bShift)
                {
                    arrLTrView.Add(e.Node.Text);
                }
                else
                {
                    arrLTrView.Clear();
                    arrLTrView.Add(e.Node.Text);
                    tVwAlpha_FirstSort();
                }
                tVwAlpha_ShiftSort();
            }
        }

        private void tVwAlpha_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The Shift state comes only from key events while the tree has focus.
            bShift = e.Shift;
        }

        private void tVwAlpha_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bShift = e.Shift;
        }

        /// <summary>
        /// Returns the text after its first word, where a word ends at a space or a hyphen. A space
        /// is dropped with the word, but a hyphen is kept and removed by the next call. Example:
        /// 'Spider-Man 2' gives '-Man 2', then 'Man 2', then '2', then ''.
        /// </summary>
        private string EntferneErstesWort(string S)
        {
            S = S.Trim();
            if (S == "")
            {
                return S;
            }
            int nSpace = S.IndexOf(" ");
            int nBind  = S.IndexOf("-");
            if (nBind == 0)
            {
                return S.Substring(1).Trim();
            }

            if ((nSpace < 0) && (nBind < 0))
            {
                return "";
            }
            else if (nSpace < 0)
            {
                return S.Substring(nBind);
            }
            else if(nBind <0)
            {
                return S.Substring(nSpace).Trim();
            }
            else 
            {
                if (nSpace < nBind)
                {
                    return S.Substring(nSpace).Trim();
                }
                else
                {
                    return S.Substring(nBind);
                }
            }
        }

        /// <summary>
        /// Drops leading words that start with a lower-case letter. It stops at the first word
        /// starting with an upper-case letter or a non-letter, or when nothing is left. 'der kleine
        /// Prinz' gives 'Prinz', and '2 kleine' is returned unchanged.
        /// </summary>
        private string EntferneKleineWoerter(string S)
        {
            S = S.Trim();
            if (S == "")
            {
                return S;
            }
            if (Char.IsLetter(S[0]))
            {
                while (Char.IsLower(S[0]))
                {
                    S = EntferneErstesWort(S);
                    if ((S == "") || !Char.IsLetter(S[0]))
                    {
                        break;
                    }
                }
            }
            return S;
        }
        #endregion
    }
}
