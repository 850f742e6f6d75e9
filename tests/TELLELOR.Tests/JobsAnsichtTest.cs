/*
 * Exercises the list view functions on a loaded list. It covers selecting all and clearing the
 * selection, with the toolbar and menus following, and column sorting with header markers. It also
 * covers jumping through the alphabet tree, using Shift for multi-word searches, and opening the
 * help file through an external viewer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace TELLELOR.Tests {
	/// <summary>Jobs 17 bis 20: Auswahl, Spalten sortieren, Alphabet-Navigation, Hilfe.</summary>
	public class JobsAnsichtTest {
		static void Liste(Hauptform f, params string[] filme) {
			Gui.LadeListe(f, new string[0], filme);
		}

		/// <summary>
		/// Returns the titles in current display order, used to check sorting.
		/// </summary>
		static string[] Titel(Hauptform f) {
			List<string> t = new List<string>();
			foreach (ListViewItem it in f.listView.Items) t.Add(it.Text);
			return t.ToArray();
		}

		[Fact]
		public void Job17_AllesAuswaehlen_UndAufheben_SymbolleisteFolgt() {
			Gui.MitHauptform(f => {
				Liste(f, "Alien|17|1||||", "Brazil|18|1||||");
				// With no selection, the change button starts disabled.
				Assert.False(Gui.Feld<ToolBarButton>(f, "tbSLAendern").Enabled);
				Gui.Rufe(f, "mnuAuswahlAllesAuswaehlen_Click", null, null);
				Assert.Equal(2, f.listView.SelectedItems.Count);
				Assert.True(Gui.Feld<ToolBarButton>(f, "tbSLAendern").Enabled);
				Assert.True(Gui.Feld<MenuItem>(f, "mnuBearbeitenLoeschen").Enabled);
				Assert.Equal("Ausgewählt:  2", Gui.Feld<StatusBarPanel>(f, "sBPAusgewaehlt").Text);
				// Calls the toolbar handler directly with the clear-selection button, which must
				// disable the selection-dependent commands again.
				Gui.Rufe(f, "tBSymbolleiste_ButtonClick", null, new ToolBarButtonClickEventArgs(Gui.Feld<ToolBarButton>(f, "tBSLAuswahlAufheben")));
				Assert.Empty(f.listView.SelectedItems);
				Assert.False(Gui.Feld<ToolBarButton>(f, "tbSLErsetzen").Enabled);
				Assert.False(Gui.Feld<MenuItem>(f, "mnuAuswahlAuswahlAufheben").Enabled);
			});
		}

		[Fact]
		public void Job18_Spaltenklick_AufUndAb_DvdNrAlsZahl() {
			Gui.MitHauptform(f => {
				// DVD-Nr. 5, 17 and 100 sort numerically, so Brazil (100) comes last in ascending
				// order; the two 5s put Casablanca before Der Pate.
				Liste(f, "Alien|17|1||||", "Der Pate|5|2||||", "Brazil|100|1||||", "Casablanca|5|1||||");
				Gui.Rufe(f, "listView_ColumnClick", null, new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "Casablanca", "Der Pate", "Alien", "Brazil" }, Titel(f));
				// '>' marks ascending and '<' descending; clicking the title column sorts by title
				// and removes the mark from DVD-Nr.
				Assert.Equal(">DVD-Nr.", f.listView.Columns[1].Text);
				Assert.Equal("Titel", f.listView.Columns[0].Text);
				Gui.Rufe(f, "listView_ColumnClick", null, new ColumnClickEventArgs(1));
				Assert.Equal(new[] { "Brazil", "Alien", "Der Pate", "Casablanca" }, Titel(f));
				Assert.Equal("<DVD-Nr.", f.listView.Columns[1].Text);
				Gui.Rufe(f, "listView_ColumnClick", null, new ColumnClickEventArgs(0));
				Assert.Equal(new[] { "Alien", "Brazil", "Casablanca", "Der Pate" }, Titel(f));
				Assert.Equal("DVD-Nr.", f.listView.Columns[1].Text);
			});
		}

		/// <summary>
		/// Depth-first search over the tree; returns the first node whose text matches, or null.
		/// </summary>
		static TreeNode Knoten(TreeNodeCollection n, string text) {
			foreach (TreeNode k in n) {
				if (k.Text == text) return k;
				TreeNode c = Knoten(k.Nodes, text);
				if (c != null) return c;
			}
			return null;
		}

		/// <summary>Der gesuchte Eintrag ist nach dem Rollen im sichtbaren Teil der Liste.</summary>
		static void Oben(Hauptform f, string titel) {
			foreach (ListViewItem it in f.listView.Items)
				if (it.Text == titel) Assert.True(f.listView.ClientRectangle.IntersectsWith(it.Bounds), titel + " nicht sichtbar");
		}

		[Fact]
		public void Job19_AlphabetBaum_BuchstabeZahlUndShiftWort() {
			List<string> filme = new List<string>();
			// Three films per letter, A to Z: i = 37 gives (37 - 1) / 3 = 12, the letter M, so 'M
			// Film 37' with DVD-Nr. 370.
			for (int i = 1; i <= 78; i++) filme.Add(string.Format("{0} Film {1:00}|{2}|1||||", (char)('A' + (i - 1) / 3), i, 10 * i));
			// Thirty titles starting with 'Der' turn the 'Der' jump into a multi-word case; their
			// DVD-Nr. run from 1001 to 1030.
			for (int i = 1; i <= 30; i++) filme.Add(string.Format("Der Film {0:00}|{1}|1||||", i, 1000 + i));
			filme.Add("Der kleine Lord|301|1||||");
			filme.Add("Der Pate|2000|1||||");
			Gui.MitHauptform(f => {
				Liste(f, filme.ToArray());
				TreeView baum = Gui.Feld<TreeView>(f, "tVwAlpha");
				baum.SelectedNode = Knoten(baum.Nodes, "M");
				Application.DoEvents();
				Oben(f, "M Film 37");
				Assert.Equal("Suche:  M", Gui.Feld<StatusBarPanel>(f, "sBPMeldung").Text);

				// Selecting a number node must scroll Der kleine Lord, DVD-Nr. 301, into view.
				baum.SelectedNode = Knoten(baum.Nodes, "300");
				Application.DoEvents();
				Oben(f, "Der kleine Lord");

				baum.SelectedNode = Knoten(baum.Nodes, "Der");
				// Pressing Shift before choosing P extends the search to a second word, 'Der P',
				// while the tree selection goes back to Der.
				Gui.Rufe(f, "tVwAlpha_KeyDown", null, new KeyEventArgs(Keys.ShiftKey | Keys.Shift));
				baum.SelectedNode = Knoten(baum.Nodes, "P");       // Shift: weiteres Wort
				Application.DoEvents();
				Assert.Equal("Suche:  Der P", Gui.Feld<StatusBarPanel>(f, "sBPMeldung").Text);
				Oben(f, "Der Pate");
				Assert.Equal("Der", baum.SelectedNode.Text);
			});
		}

		[Fact]
		public void Job20_Hilfe_OeffnetChmMitDemBetrachter_OderSagtWohin() {
			string dir = Gui.TempOrdner();
			string protokoll = Path.Combine(dir, "viewer.txt"), viewer = Path.Combine(dir, "viewer.sh");
			// Viewer script that only writes its first argument into viewer.txt, so the path
			// handed to the viewer can be checked.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$1\" > \"" + protokoll + "\"\n");
			System.Diagnostics.Process.Start("chmod", "+x " + viewer).WaitForExit();
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			// Die Hilfedatei, die der Build neben TELLELOR.exe gelegt hat
			string programm = Path.GetDirectoryName(new Uri(typeof(Hauptform).Assembly.CodeBase).LocalPath);
			string chm = Path.Combine(programm, "TELLELOR.chm");
			List<string> meldungen = new List<string>();
			Gui.MitHauptform(f => {
				// The first call points at the temp folder, which has no help file, and must give
				// the not-found message; the second call uses the program folder.
				f.strHilfeDateiPfad = dir;
				Gui.Antworte(DialogResult.OK, meldungen);
				Gui.Rufe(f, "mnuHilfeHilfe_Click", null, null);
				f.strHilfeDateiPfad = programm;
				Gui.Rufe(f, "mnuHilfeHilfe_Click", null, null);
			});
			Assert.Contains("Hilfedatei nicht gefunden!", meldungen[0]);
			// The viewer runs as a separate process, so this waits up to 100 × 50 ms for its
			// output.
			for (int i = 0; i < 100 && !File.Exists(protokoll); i++) Thread.Sleep(50);
			Assert.Equal(chm, File.ReadAllText(protokoll).Trim());
			// The first four bytes must be the ITSF signature of a compiled help file.
			Assert.Equal("ITSF", System.Text.Encoding.ASCII.GetString(File.ReadAllBytes(chm), 0, 4));
		}
	}
}
