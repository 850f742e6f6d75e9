/*
 * Imports a WinVideo text export through the menu and checks the resulting columns, status bar and
 * saved .dlt lines. It also checks that a text without Filmname lines is rejected with exactly one
 * message.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TELLELOR.Tests {
	public class Job06ImportWinVideoTest {
		/// <summary>
		/// Records are runs of 'key = value' lines, each ended by a row of asterisks. CD 0005 must
		/// come out as DVD-Nr. 5, and the second record comes before the first after loading.
		/// </summary>
		const string WinVideo =
			"Filmname = Der Pate\r\nCD-Nummer = CD 0005\r\nKategorie = Krimi\r\nStars = Marlon Brando\r\n*****************\r\n" +
			"Filmname = Alien\r\nCD-Nummer = 17\r\nKategorie = SciFi\r\nStars = Sigourney Weaver\r\n*****************\r\n";

		[Fact]
		public void ImportUeberMenue_FuelltAlleSpalten_UndSpeichertSiebenFelder() {
			string dir = Gui.TempOrdner();
			string txt = Path.Combine(dir, "winvideo.txt");
			File.WriteAllText(txt, WinVideo);
			List<string> meldungen = new List<string>();
			Gui.MitHauptform(f => {
				Gui.Antworte(DialogResult.OK, meldungen);   // bliebe eine Fehlermeldung, wird sie notiert
				Gui.WaehleDatei(txt);
				Gui.Rufe(f, "mnuImportiereWinVideo_Click", null, null);
				Assert.Empty(meldungen);

				Assert.Equal(2, f.listView.Items.Count);
				// Each entry has seven subitems. DVD-Nr. is padded to width 4 and T-Nr. to width
				// 3, T-Nr. 1 is supplied because the import carries none, and the last two fields
				// are empty.
				Assert.Equal(new[] { "Alien", "  17", "  1", "SciFi", "Sigourney Weaver", "", "" }, Zeile(f.listView.Items[0]));
				Assert.Equal(new[] { "Der Pate", "   5", "  1", "Krimi", "Marlon Brando", "", "" }, Zeile(f.listView.Items[1]));
				Assert.Equal("Einträge: 2", Gui.Feld<StatusBarPanel>(f, "sBPEintraege").Text);
				Assert.Equal("Höchste DVD-Nr.: 17", Gui.Feld<StatusBarPanel>(f, "sBPHoechsteSpNr").Text);

				string dlt = Path.Combine(dir, "liste.dlt");
				Assert.True((bool)Gui.Rufe(f, "ListeSpeichern", dlt));
				string[] zeilen = File.ReadAllLines(dlt);
				// Film rows follow the [Filme] line. Each keeps the padded numbers and has seven
				// pipe-separated fields, the last two empty.
				int film = System.Array.IndexOf(zeilen, "[Filme]");
				Assert.Equal("Alien|  17|  1|SciFi|Sigourney Weaver||", zeilen[film + 1]);
				Assert.Equal("Der Pate|   5|  1|Krimi|Marlon Brando||", zeilen[film + 2]);
			});
		}

		[Fact]
		public void DateiOhneFilmname_WirdAbgelehnt() {
			string txt = Path.Combine(Gui.TempOrdner(), "andere.txt");
			File.WriteAllText(txt, "Titel = Alien\r\n");
			List<string> meldungen = new List<string>();
			Gui.MitHauptform(f => {
				Gui.Antworte(DialogResult.OK, meldungen);
				Gui.Rufe(f, "WinVideoLaden", txt);
				Assert.Single(meldungen);
				Assert.Contains("keine WinVideo-Textdatei", meldungen[0]);
				Assert.Empty(f.listView.Items);
			});
		}

		internal static string[] Zeile(ListViewItem it) {
			string[] z = new string[it.SubItems.Count];
			for (int i = 0; i < z.Length; i++) z[i] = it.SubItems[i].Text;
			return z;
		}
	}
}
