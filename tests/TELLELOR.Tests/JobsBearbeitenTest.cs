/*
 * Drives the entry dialogs from the main form. It covers new entries with suggested numbers and
 * duplicate checks, editing several entries in turn, deleting after confirmation, and copying with
 * numbered copy titles. It also covers taking fields from a note and replacing checked fields in
 * one or all selected entries. Message box answers are queued in advance, and the shown texts are
 * collected for checking.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TELLELOR.Tests {
	/// <summary>Jobs 11 bis 16: Eingabe, Ändern, Löschen, Kopieren, Notieren, Ersetzen.</summary>
	public class JobsBearbeitenTest {
		static void Liste(Hauptform f, params string[] filme) {
			// With no arguments, Alien (17) and Der Pate (5) are loaded, so the highest DVD-Nr. is
			// 17.
			if (filme.Length == 0) filme = new[] { "Alien|17|1|SciFi|Sigourney Weaver||", "Der Pate|5|1|Krimi|Marlon Brando||" };
			Gui.LadeListe(f, new[] { "Krimi", "SciFi" }, filme);
		}

		/// <summary>
		/// Returns the first entry with exactly that title, or null.
		/// </summary>
		static ListViewItem Eintrag(Hauptform f, string titel) {
			foreach (ListViewItem it in f.listView.Items) if (it.Text == titel) return it;
			return null;
		}

		/// <summary>
		/// Text and Setze reach dialog controls by field name, for text boxes, combo boxes and
		/// buttons alike.
		/// </summary>
		static string Text(object dlg, string feld) {
			return Gui.Feld<Control>(dlg, feld).Text;
		}

		static void Setze(object dlg, string feld, string text) {
			Gui.Feld<Control>(dlg, feld).Text = text;
		}

		[Fact]
		public void Job11_Eingabe_VorschlagPruefungenOkUndNaechster() {
			List<string> meldungen = new List<string>();
			Gui.MitHauptform(f => {
				Liste(f);
				Gui.Wenn<dlgEingabe>(d => {
					// Suggestions: the highest DVD-Nr. 17 plus 1 is 18, T-Nr. is 1, and the
					// free-number button caption shows 1 as the lowest unused DVD-Nr.
					Assert.Equal("18", Text(d, "txtBDVDNr"));           // höchste + 1
					Assert.Equal("1", Text(d, "txtBTitelNr"));
					Assert.Equal("1", Text(d, "btnFreieDVDNr"));        // DVD-Nr. 1 ist frei
					Setze(d, "txtBTitel", "Brazil");
					Setze(d, "cmBKategorie", "Satire");
					// Stores Brazil and keeps the dialog open, with the next suggestion 19 and an
					// empty title.
					Gui.Klick(d, "btnNaechsteEingabe");                  // ok + nächster
					Assert.Equal("19", Text(d, "txtBDVDNr"));
					Assert.Equal("", Text(d, "txtBTitel"));

					// Answers are queued before the click that raises the message: OK for the
					// missing title, then Yes to re-enter a duplicate title.
					Gui.Antworte(DialogResult.OK, meldungen);
					Gui.Klick(d, "btnUebernehmen");                      // leerer Titel
					Setze(d, "txtBTitel", "Alien");
					Gui.Antworte(DialogResult.Yes, meldungen);           // doppelt: neu eingeben
					Gui.Klick(d, "btnUebernehmen");
					Setze(d, "txtBTitel", "Casablanca");
					// DVD-Nr. 5 already belongs to Der Pate, and No keeps it. Its T-Nr. 1 then
					// clashes too, and No takes the next free T-Nr., 2; the second click then
					// stores Casablanca.
					Setze(d, "txtBDVDNr", "5");
					Gui.Antworte(DialogResult.No, meldungen);            // DVD-Nr. doppelt: behalten
					Gui.Antworte(DialogResult.No, meldungen);            // T-Nr. doppelt: nächste freie
					Gui.Klick(d, "btnUebernehmen");
					Assert.Equal("2", Text(d, "txtBTitelNr").Trim());
					Gui.Klick(d, "btnUebernehmen");
				});
				Gui.Rufe(f, "mnuBearbeitenEingabe_Click", null, null);
				Assert.Equal(new[] { "Brazil", "  18", "  1", "Satire" }, Anfang(Eintrag(f, "Brazil")));
				Assert.Equal(new[] { "Casablanca", "   5", "  2", "" }, Anfang(Eintrag(f, "Casablanca")));
				Assert.Equal(4, f.listView.Items.Count);
				Assert.Equal("Einträge: 4", Gui.Feld<StatusBarPanel>(f, "sBPEintraege").Text);
				// Still 18, since Casablanca reuses DVD-Nr. 5; the new category Satire is added to
				// Kategorie.
				Assert.Equal("Höchste DVD-Nr.: 18", Gui.Feld<StatusBarPanel>(f, "sBPHoechsteSpNr").Text);
				Assert.Contains("Satire", f.Kategorie.ToArray());
				Assert.True(f.bTELLELORChanged);
			});
			Assert.Equal(4, meldungen.Count);
			Assert.Contains("Titel fehlt", meldungen[0]);
			Assert.Contains("Filmtitel bereits vorhanden", meldungen[1]);
			Assert.Contains("DVD-Nr. bereits vorhanden", meldungen[2]);
			Assert.Contains("Titel-Nr. bei dieser DVD bereits vorhanden", meldungen[3]);
		}

		static string[] Anfang(ListViewItem it) {
			return new[] { it.Text, it.SubItems[1].Text, it.SubItems[2].Text, it.SubItems[3].Text };
		}

		[Fact]
		public void Eingabe_KategorienEinUndAuslisten() {
			Gui.MitHauptform(f => {
				Liste(f);
				Gui.Wenn<dlgEingabe>(d => {
					Setze(d, "cmBKategorie", "Western");
					Gui.Klick(d, "btnEinlisten");
					Setze(d, "cmBKategorie", "Krimi");
					Gui.Klick(d, "btnAuslisten");
					Gui.Klick(d, "btnAbbrechen");
				});
				Gui.Rufe(f, "mnuBearbeitenEingabe_Click", null, null);
				Assert.Equal(new[] { "SciFi", "Western" }, f.Kategorie.ToArray());
			});
		}

		[Fact]
		public void Job12_Aendern_BearbeitetDieAusgewaehltenNacheinander() {
			Gui.MitHauptform(f => {
				Liste(f);
				foreach (ListViewItem it in f.listView.Items) it.Selected = true;
				List<string> titel = new List<string>();
				Gui.Wenn<dlgEingabe>(d => {
					// In change mode the DVD-Nr. field is locked. Each Übernehmen stores the
					// current entry and loads the next selected one, Alien then Der Pate.
					Assert.False(Gui.Feld<Control>(d, "txtBDVDNr").Enabled);
					titel.Add(Text(d, "txtBTitel"));
					Setze(d, "txtBStars", "Neu 1");
					Gui.Klick(d, "btnUebernehmen");
					titel.Add(Text(d, "txtBTitel"));
					Setze(d, "txtBBemerkung", "Neu 2");
					Gui.Klick(d, "btnUebernehmen");
				});
				Gui.Rufe(f, "ctxtMAendern_Click", null, null);
				Assert.Equal(new[] { "Alien", "Der Pate" }, titel.ToArray());
				// Subitem 4 holds the stars and subitem 6 the remark; Der Pate keeps its stars
				// because only its remark was edited.
				Assert.Equal("Neu 1", Eintrag(f, "Alien").SubItems[4].Text);
				Assert.Equal("Marlon Brando", Eintrag(f, "Der Pate").SubItems[4].Text);
				Assert.Equal("Neu 2", Eintrag(f, "Der Pate").SubItems[6].Text);
				Assert.Equal(2, f.listView.Items.Count);
			});
		}

		[Fact]
		public void Job13_Loeschen_NurNachJa() {
			Gui.MitHauptform(f => {
				Liste(f);
				Eintrag(f, "Alien").Selected = true;
				List<string> fragen = new List<string>();
				// No leaves the list unchanged. Yes through the context menu removes Alien, and
				// nDVDNr then reads 5, the DVD-Nr. of Der Pate.
				Gui.Antworte(DialogResult.No, fragen);
				Gui.Rufe(f, "mnuBearbeitenLoeschen_Click", null, null);
				Assert.Equal(2, f.listView.Items.Count);
				Gui.Antworte(DialogResult.Yes, fragen);
				Gui.Rufe(f, "ctxtMLoeschen_Click", null, null);
				Assert.Equal(new[] { "Der Pate" }, new[] { f.listView.Items[0].Text });
				Assert.Single(f.listView.Items);
				Assert.Contains("Eintrag wirklich löschen", fragen[0]);
				Assert.Equal(5, f.nDVDNr);
			});
		}

		[Fact]
		public void Job14_Kopieren_EinzelnUndAuswahl() {
			Gui.MitHauptform(f => {
				Liste(f);
				Eintrag(f, "Der Pate").Selected = true;
				Gui.Wenn<dlgEingabe>(d => {
					// A copy suggests the title plus ' >Kopie' and a number padded to two places,
					// with the next DVD-Nr. 18 and T-Nr. 1.
					Assert.Equal("Der Pate >Kopie  1", Text(d, "txtBTitel"));
					Assert.Equal("18", Text(d, "txtBDVDNr"));
					Assert.Equal("1", Text(d, "txtBTitelNr"));
					Gui.Klick(d, "btnUebernehmen");
				});
				Gui.Rufe(f, "mnuBearbeitenKopieren_Click", null, null);
				Assert.Equal(new[] { "Der Pate >Kopie  1", "  18", "  1", "Krimi" }, Anfang(Eintrag(f, "Der Pate >Kopie  1")));

				f.listView.SelectedItems.Clear();
				Gui.Rufe(f, "listView_ColumnClick", null, new ColumnClickEventArgs(1));   // Der Pate (5) vor Alien (17)
				Eintrag(f, "Alien").Selected = true;
				Eintrag(f, "Der Pate").Selected = true;
				Gui.Wenn<dlgEingabe>(d => {
					// With several entries selected, the next-entry button reads Auswahl, and one
					// click copies them all, numbering on from 19. Der Pate gets copy 2 because
					// copy 1 already exists.
					Assert.Equal("Auswahl", Text(d, "btnNaechsteEingabe"));
					Gui.Klick(d, "btnNaechsteEingabe");
				});
				Gui.Rufe(f, "ctxtMKopieren_Click", null, null);
				Assert.Equal(new[] { "Alien >Kopie  1", "  19", "  1", "SciFi" }, Anfang(Eintrag(f, "Alien >Kopie  1")));
				Assert.Equal(new[] { "Der Pate >Kopie  2", "  20", "  1", "Krimi" }, Anfang(Eintrag(f, "Der Pate >Kopie  2")));
				Assert.Equal(5, f.listView.Items.Count);
				Assert.Equal("Einträge: 5", Gui.Feld<StatusBarPanel>(f, "sBPEintraege").Text);
			});
		}

		[Fact]
		public void Kopieren_NummerFuelltLuecken_LangerTitelWirdGekuerzt() {
			string lang = new string('L', 55);
			Gui.MitHauptform(f => {
				Liste(f, "Alien|1|1||||", "Alien >Kopie  1|2|1||||", "Alien >Kopie  3|3|1||||", lang + "|4|1||||");
				// Copy numbers fill gaps: copies 1 and 3 exist, so Alien gets 2, and a title
				// without copies gets 1.
				Assert.Equal(2, f.NaechsteKopieNummer("Alien"));
				Assert.Equal(1, f.NaechsteKopieNummer("Brazil"));
				Eintrag(f, lang).Selected = true;
				string titel = null;
				Gui.Wenn<dlgEingabe>(d => { titel = Text(d, "txtBTitel"); Gui.Klick(d, "btnAbbrechen"); });
				Gui.Rufe(f, "mnuBearbeitenKopieren_Click", null, null);
				// The 55 characters are cut to 47 plus '...', so that with ' >Kopie  1' the title
				// is exactly 60: 47 + 3 + 10.
				Assert.Equal(new string('L', 47) + "... >Kopie  1", titel);
				Assert.Equal(60, titel.Length);
			});
		}

		[Fact]
		public void Kopieren_Auswahl_DoppelterTitelBleibtZumKorrigierenOffen() {
			List<string> filme = new List<string> { "Alien|1|1||||", "X|2|1||||" };
			// X already has copies 1 to 99, so the suggestion 'X >Kopie 99' collides with an
			// existing title.
			for (int i = 1; i <= 99; i++) filme.Add(string.Format("X >Kopie {0,2}|{1}|1||||", i, i + 2));   // Kopie 99 ist vergeben
			List<string> meldungen = new List<string>();
			Gui.MitHauptform(f => {
				Liste(f, filme.ToArray());
				Eintrag(f, "Alien").Selected = true;
				Eintrag(f, "X").Selected = true;
				Gui.Wenn<dlgEingabe>(d => {
					Gui.Antworte(DialogResult.Yes, meldungen);          // erneut eingeben
					Gui.Klick(d, "btnNaechsteEingabe");
					// Answering Yes keeps the dialog open (DialogResult.None) on the colliding
					// copy, so the title can be corrected.
					Assert.Equal(DialogResult.None, d.DialogResult);
					Assert.Equal("X >Kopie 99", Text(d, "txtBTitel"));
					Setze(d, "txtBTitel", "X neu");
					Gui.Klick(d, "btnNaechsteEingabe");
				});
				Gui.Rufe(f, "mnuBearbeitenKopieren_Click", null, null);
				// The highest DVD-Nr. is 101, so the two copies get 102 and 103 in selection
				// order.
				Assert.Equal(" 102", Eintrag(f, "Alien >Kopie  1").SubItems[1].Text);
				Assert.Equal(" 103", Eintrag(f, "X neu").SubItems[1].Text);
			});
			Assert.Contains("Filmtitel bereits vorhanden", meldungen[0]);
		}

		[Fact]
		public void Job15_Notieren_NotizknoepfeSetzenDieFelder() {
			Gui.MitHauptform(f => {
				Liste(f);
				Eintrag(f, "Alien").Selected = true;
				Gui.Rufe(f, "ctxtMNotieren_Click", null, null);
				// Notieren keeps the selected entry's fields in astrNotiz, with the title first.
				Assert.Equal("Alien", f.astrNotiz[0]);
				List<string> gesehen = new List<string>();
				Gui.Wenn<dlgEingabe>(d => {
					// The first click fills the title from the note and relabels the button Davor;
					// the second click restores the previous, empty title.
					Gui.Klick(d, "btnNotizTitel");
					gesehen.Add(Text(d, "txtBTitel"));
					gesehen.Add(Text(d, "btnNotizTitel"));
					Gui.Klick(d, "btnNotizTitel");
					gesehen.Add(Text(d, "txtBTitel"));
					Gui.Klick(d, "btnAbbrechen");
				});
				Gui.Rufe(f, "mnuBearbeitenEingabe_Click", null, null);
				Assert.Equal(new[] { "Alien", "Davor", "" }, gesehen.ToArray());

				f.listView.SelectedItems.Clear();
				Eintrag(f, "Der Pate").Selected = true;
				Gui.Wenn<dlgErsetzen>(d => {
					// In the replace dialog, the stars button fills in the noted stars; cancelling
					// leaves Der Pate unchanged.
					Gui.Klick(d, "btnNotizStars");
					gesehen.Add(Text(d, "txtBStars"));
					Gui.Klick(d, "btnAbbrechen");
				});
				Gui.Rufe(f, "mnuBearbeitenErsetzen_Click", null, null);
				Assert.Equal("Sigourney Weaver", gesehen[3]);
				Assert.Equal("Marlon Brando", Eintrag(f, "Der Pate").SubItems[4].Text);
			});
		}

		[Fact]
		public void Job16_Ersetzen_SchreibtNurAngehakteFelder_FuerDiesenUndFuerAlle() {
			Gui.MitHauptform(f => {
				Liste(f, "Alien|17|1|SciFi|Sigourney Weaver||", "Brazil|18|1|Satire|Jonathan Pryce||", "Der Pate|5|1|Krimi|Marlon Brando||");
				foreach (ListViewItem it in f.listView.Items) it.Selected = true;
				Gui.Wenn<dlgErsetzen>(d => {
					Gui.Feld<CheckBox>(d, "chkBStars").Checked = true;
					Setze(d, "txtBStars", "Niemand");
					// Für diesen writes only the checked Stars field to Alien, then moves on to
					// Brazil with the check boxes cleared.
					Gui.Klick(d, "btnUebernahmeFuerDiesen");
					Assert.Equal("Brazil", Text(d, "txtBFilmtitel"));
					Assert.False(Gui.Feld<CheckBox>(d, "chkBStars").Checked);
					Gui.Feld<CheckBox>(d, "chkBKategorie").Checked = true;
					Setze(d, "cmBKategorie", "Drama");
					// Für alle writes the checked category to every remaining entry, Brazil and
					// Der Pate, but not to Alien, which was already handled.
					Gui.Klick(d, "btnUebernahmeFuerAlle");
				});
				Gui.Rufe(f, "tBSymbolleiste_ButtonClick", null, new ToolBarButtonClickEventArgs(Gui.Feld<ToolBarButton>(f, "tbSLErsetzen")));
				Assert.Equal(new[] { "SciFi", "Niemand" }, new[] { Eintrag(f, "Alien").SubItems[3].Text, Eintrag(f, "Alien").SubItems[4].Text });
				Assert.Equal(new[] { "Drama", "Jonathan Pryce" }, new[] { Eintrag(f, "Brazil").SubItems[3].Text, Eintrag(f, "Brazil").SubItems[4].Text });
				Assert.Equal(new[] { "Drama", "Marlon Brando" }, new[] { Eintrag(f, "Der Pate").SubItems[3].Text, Eintrag(f, "Der Pate").SubItems[4].Text });
				Assert.Contains("Drama", f.Kategorie.ToArray());
				Assert.True(f.bTELLELORChanged);
			});
		}
	}
}
