/*
 * Loads a list, moves the window and quits through the menu. It then checks the registry values
 * written on exit, and that a second start restores the window position and reopens the same file.
 */
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace TELLELOR.Tests {
	public class Job02EinstellungenTest {
		[Fact]
		public void BeendenSpeichertEinstellungen_NaechsterStartOeffnetLetzteDatei() {
			string dir = Gui.TempOrdner();
			string dlt = Gui.SchreibeDlt(Path.Combine(dir, "liste.dlt"), new[] { "Krimi" },
			                             "Alien|17|1|SciFi|||", "Der Pate|5|1|Krimi|||");
			bool laeuftNoch = false;
			Gui.Sta(() => {
				Registry.CurrentUser.DeleteSubKeyTree(Gui.RegSchluessel, false);
				Hauptform f = new Hauptform();
				f.bAboutUnterdruecken = true;
				Timer t = new Timer { Interval = 200 };
				t.Tick += (s, e) => {
					t.Stop();
					f.Location = new System.Drawing.Point(123, 77);
					Assert.True((bool)Gui.Rufe(f, "DateiLaden", dlt));
					Gui.Rufe(f, "mnuDateiBeenden_Click", null, null);
					// Läuft die Schleife danach weiter, war Beenden wirkungslos.
					Timer t2 = new Timer { Interval = 2000 };
					t2.Tick += (s2, e2) => { t2.Stop(); laeuftNoch = true; f.Close(); };
					t2.Start();
				};
				t.Start();
				Application.Run(f);
			});
			Assert.False(laeuftNoch);
			using (RegistryKey k = Registry.CurrentUser.OpenSubKey(Gui.RegSchluessel)) {
				Assert.Equal("liste.dlt", k.GetValue("Dateiname"));
				Assert.Equal(dir, k.GetValue("Dateipfad"));
				Assert.Equal(123, k.GetValue("LocationX"));
				// RandLinks is never set in this test, so 20 is the margin the form stores without
				// any page setup.
				Assert.Equal(20, k.GetValue("RandLinks"));
			}

			// Zweiter Start: OnLoad liest die Registry und öffnet die letzte Datei wieder.
			Gui.Sta(() => {
				Hauptform f = new Hauptform();
				f.Show();
				Application.DoEvents();
				Assert.Equal(2, f.listView.Items.Count);
				Assert.Equal(123, f.Left);
				Assert.Contains("liste.dlt", f.Text);
				f.Close();
			});
		}
	}
}
