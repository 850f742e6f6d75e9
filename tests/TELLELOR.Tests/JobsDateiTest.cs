/*
 * Exercises the file menu jobs (new, open, save as, append, exit) on a live main form. The checks
 * cover both list formats: the commented text format (.dlt) and the binary format (.dlb). Each
 * test builds its input in a temporary folder, opens the form through Gui.MitHauptform and calls
 * the private handlers by name through Gui.Rufe. Message boxes are answered ahead of time with
 * Gui.Antworte, whose optional list then receives the shown texts, so every Antworte has to come
 * before the call that raises its dialog.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using Xunit;

namespace TELLELOR.Tests {
	/// <summary>Jobs 3, 4, 5, 7 und 10: Neu, Öffnen, Speichern, Anhängen, Beenden; dazu die Regeln der Dateiformate.</summary>
	public class JobsDateiTest {
		static readonly string[] Kategorien = { "Krimi", "SciFi" };
		static readonly string[] Filme = { "Alien|17|1|SciFi|Sigourney Weaver|01.02.2003|gut", "Der Pate|5|1|Krimi|Marlon Brando||" };

		static string Dlt(string name, params string[] filme) {
			return Gui.SchreibeDlt(Path.Combine(Gui.TempOrdner(), name), Kategorien, filme);
		}

		static string Statuszeile(Hauptform f, string panel) {
			return Gui.Feld<StatusBarPanel>(f, panel).Text;
		}

		[Fact]
		public void Job03_Neu_FragtNachSpeichern_UndLeertDieListe() {
			Gui.MitHauptform(f => {
				Gui.LadeListe(f, Kategorien, Filme);
				f.bTELLELORChanged = true;
				List<string> fragen = new List<string>();
				Gui.Antworte(DialogResult.Cancel);
				Gui.Rufe(f, "mnuDateiNeu_Click", null, null);
				Assert.Equal(2, f.listView.Items.Count);            // Abbrechen: Liste bleibt
				// No means "don't save", so the clear goes ahead, and the question text is
				// captured this time.
				Gui.Antworte(DialogResult.No, fragen);
				Gui.Rufe(f, "mnuDateiNeu_Click", null, null);
				Assert.Contains("Die Liste ist geändert worden!", fragen[0]);
				Assert.Empty(f.listView.Items);
				Assert.Equal(f.strHauptFormText, f.Text);
				Assert.Equal("", f.strTELLELORDatei);
			});
		}

		[Fact]
		public void Job04_Oeffnen_LaedtDateiTitelStatusKategorien() {
			string dlt = Dlt("liste.dlt", Filme);
			Gui.MitHauptform(f => {
				Gui.WaehleDatei(dlt);
				Gui.Rufe(f, "mnuDateienOeffnen_Click", null, null);
				Assert.Equal(2, f.listView.Items.Count);
				// The window title is the program name, five spaces, then the full path.
				Assert.Equal("TELLELOR     " + dlt, f.Text);
				Assert.Equal("Einträge: 2", Statuszeile(f, "sBPEintraege"));
				// The highest DVD number is taken over all films: 17 from 17 and 5.
				Assert.Equal("Höchste DVD-Nr.: 17", Statuszeile(f, "sBPHoechsteSpNr"));
				Assert.Equal(Kategorien, f.Kategorie.ToArray());
				Assert.False(f.bTELLELORChanged);

				f.bTELLELORChanged = true;
				Gui.Antworte(DialogResult.Cancel);                     // Abbrechen: keine andere Datei öffnen
				Gui.WaehleDatei(Dlt("andere.dlt", Filme[0]));
				Gui.Rufe(f, "mnuDateienOeffnen_Click", null, null);
				Assert.Equal(2, f.listView.Items.Count);
			});
		}

		[Fact]
		public void DltLeser_KommentareAbschnitteKurzeZeilen_UndFremdeDateiAbgelehnt() {
			string dir = Gui.TempOrdner();
			string dlt = Path.Combine(dir, "k.dlt");
			// The leading "// TELLELOR" line is what marks a file as valid; the reader strips the
			// trailing "//" comment from "Western" and skips blank and comment-only lines. It pads
			// the short "Zorro|3" with empty columns.
			File.WriteAllLines(dlt, new[] { "// TELLELOR", "[Kategorien]", "Western// Kommentar", "[Filme]",
			                                "Zorro|3", "   // nur Kommentar", "", "Alien|17|2|SciFi|||" });
			string fremd = Path.Combine(dir, "fremd.dlt");
			File.WriteAllLines(fremd, new[] { "Alien|17|2|SciFi|||" });
			Gui.MitHauptform(f => {
				Assert.True((bool)Gui.Rufe(f, "DateiLaden", dlt));
				Assert.Equal(new[] { "Western" }, f.Kategorie.ToArray());
				// Alien lands before Zorro although it is written after it, so the items are not
				// kept in file order. Numbers come back padded: DVD number to width 4, title
				// number to width 3.
				Assert.Equal(new[] { "Alien", "  17", "  2", "SciFi", "", "", "" }, Job06ImportWinVideoTest.Zeile(f.listView.Items[0]));
				Assert.Equal(new[] { "Zorro", "   3", "", "", "", "", "" }, Job06ImportWinVideoTest.Zeile(f.listView.Items[1]));

				List<string> meldungen = new List<string>();
				Gui.Antworte(DialogResult.OK, meldungen);
				// The same film line without the header is rejected. The failed load leaves an
				// empty list and no current file name.
				Assert.False((bool)Gui.Rufe(f, "DateiLaden", fremd));
				Assert.Contains("keine TELLELOR-Datei", meldungen[0]);
				Assert.Empty(f.listView.Items);
				Assert.Equal("", f.strTELLELORDatei);
			});
		}

		[Fact]
		public void Job05_SpeichernUnter_NurAuswahl_AlsDlt() {
			string dir = Gui.TempOrdner();
			string ziel = Path.Combine(dir, "auswahl.dlt");
			Gui.MitHauptform(f => {
				Gui.LadeListe(f, Kategorien, Filme);
				// With one row selected, answering Yes to the "only this selection" question saves
				// just that row.
				f.listView.Items[1].Selected = true;              // Der Pate
				List<string> fragen = new List<string>();
				Gui.Antworte(DialogResult.Yes, fragen);
				Gui.WaehleDatei(ziel);
				Gui.Rufe(f, "mnuDateiSpeichernUnter_Click", null, null);
				Assert.Contains("Soll nur diese Auswahl gespeichert werden?", fragen[0]);
				Assert.EndsWith("auswahl.dlt", f.Text);
				Assert.False(f.bTELLELORChanged);

				Gui.Antworte(DialogResult.OK, fragen);
				// Saving into a folder that doesn't exist fails, so the error box shown here is
				// the second captured message, fragen[1].
				Assert.False((bool)Gui.Rufe(f, "ListeSpeichern", Path.Combine(dir, "fehlt", "liste.dlt")));
				Assert.Contains("Fehler beim Speichern", fragen[1]);
			});
			string[] zeilen = File.ReadAllLines(ziel);
			Assert.StartsWith("// TELLELOR", zeilen[0]);
			// After the [Filme] header exactly one film line follows, with its padded numbers
			// kept, and then an empty line.
			List<string> filme = new List<string>(zeilen).GetRange(System.Array.IndexOf(zeilen, "[Filme]") + 1, 1);
			Assert.Equal(new[] { "Der Pate|   5|  1|Krimi|Marlon Brando||" }, filme);
			Assert.Equal("", zeilen[System.Array.IndexOf(zeilen, "[Filme]") + 2]);
		}

		[Fact]
		public void DlbBinaer_HinUndZurueck() {
			string dlb = Path.Combine(Gui.TempOrdner(), "liste.dlb");
			Gui.MitHauptform(f => {
				Gui.LadeListe(f, Kategorien, Filme);
				Gui.Rufe(f, "DateiSpeichern");                     // Speichern: in die geladene Datei
				// The .dlb extension selects the binary writer, and the save is read back after
				// NeueDatei has cleared the list.
				Assert.True((bool)Gui.Rufe(f, "ListeSpeichern", dlb));
				Gui.Rufe(f, "NeueDatei");
				Assert.True((bool)Gui.Rufe(f, "DateiLaden", dlb));
				Assert.Equal(new[] { "Alien", "  17", "  1", "SciFi", "Sigourney Weaver", "01.02.2003", "gut" },
				             Job06ImportWinVideoTest.Zeile(f.listView.Items[0]));
				Assert.Equal(2, f.listView.Items.Count);
				Assert.Contains("Krimi", f.Kategorie.ToArray());
			});
		}

		[Serializable]
		public class Fremd {
			public static bool Angelegt;
			[OnDeserialized] void Gelesen(StreamingContext c) { Angelegt = true; }
		}

		[Fact]
		public void DlbMitFremdemTyp_WirdNichtAngelegt_UndGemeldet() {
			string fremd = Path.Combine(Gui.TempOrdner(), "fremd.dlb");
			using (FileStream fs = File.Create(fremd)) {
				// Two ArrayList graphs are written back to back into one file, the first holding a
				// Fremd object.
				new BinaryFormatter().Serialize(fs, new ArrayList { new Fremd() });
				new BinaryFormatter().Serialize(fs, new ArrayList());
			}
			List<string> meldungen = new List<string>();
			Gui.MitHauptform(f => {
				Gui.LadeListe(f, Kategorien, Filme);
				Gui.Antworte(DialogResult.OK, meldungen);
				Assert.False((bool)Gui.Rufe(f, "DateiLaden", fremd));
				Assert.Equal("", f.strTELLELORDatei);               // Speichern überschreibt nicht die vorige Datei
			});
			// The flag stays false, so the load refused the type before creating an instance.
			Assert.False(Fremd.Angelegt);
			Assert.Contains("Fehler beim Öffnen", meldungen[0]);
		}

		[Fact]
		public void Job07_Anhaengen_NeueDvdNummernNachDerHoechsten_UndAusgewaehlt() {
			// The appended films carry DVD numbers 2 and 5, which clash with nothing in
			// particular; they are renumbered after the highest loaded number 17.
			string dazu = Dlt("dazu.dlt", "Brazil|2|1|SciFi|||", "Casablanca|5|3|Drama|||");
			Gui.MitHauptform(f => {
				Gui.LadeListe(f, Kategorien, Filme);
				Gui.WaehleDatei(dazu);
				Gui.Rufe(f, "mnuDateiAnhaengen_Click", null, null);
				Assert.Equal(4, f.listView.Items.Count);
				List<string> neu = new List<string>();
				foreach (ListViewItem it in f.listView.SelectedItems) neu.Add(it.Text + "/" + it.SubItems[1].Text + "/" + it.SubItems[2].Text);
				// The new DVD numbers are 18 and 19, the title numbers 1 and 3 are kept, and only
				// the appended rows end up selected.
				Assert.Equal(new[] { "Brazil/  18/  1", "Casablanca/  19/  3" }, neu.ToArray());
				Assert.Equal(19, f.nDVDNr);
				Assert.True(f.bTELLELORChanged);

				string fremd = Path.Combine(Gui.TempOrdner(), "fremd.dlt");
				// A file without the header line can't be appended; the count stays 4 and the
				// current file name still points to the earlier liste.dlt.
				File.WriteAllLines(fremd, new[] { "Zorro|3|1||||" });
				List<string> meldungen = new List<string>();
				Gui.Antworte(DialogResult.OK, meldungen);
				Gui.WaehleDatei(fremd);
				Gui.Rufe(f, "mnuDateiAnhaengen_Click", null, null);
				Assert.Contains("keine TELLELOR-Datei", meldungen[0]);
				Assert.Equal(4, f.listView.Items.Count);               // die geladene Liste bleibt
				Assert.EndsWith("liste.dlt", f.strTELLELORDatei);
			});
		}

		[Fact]
		public void Job10_Beenden_AbbrechenBleibtOffen_NeinBeendet() {
			Gui.MitHauptform(f => {
				f.bTELLELORChanged = true;
				Gui.Antworte(DialogResult.Cancel);
				Gui.Rufe(f, "mnuDateiBeenden_Click", null, null);
				// DoEvents lets any pending close be processed before the form state is checked.
				Application.DoEvents();
				Assert.True(f.Visible && !f.IsDisposed);

				Gui.Antworte(DialogResult.No);
				Gui.Antworte(DialogResult.No);                        // Closing fragt ein zweites Mal
				Gui.Rufe(f, "mnuDateiBeenden_Click", null, null);
				Application.DoEvents();
				Assert.False(f.Visible);
			});
		}
	}
}
