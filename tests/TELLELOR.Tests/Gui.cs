using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TELLELOR.Tests {
	/// <summary>
	/// Hilfen für die Tests: eigener STA-Thread je Test, Zugriff auf private Glieder,
	/// Bedienen modaler Dialoge aus einem Timer heraus.
	/// </summary>
	static class Gui {
		public const string RegSchluessel = "Software\\Hans_Beispiel\\TELLELOR\\";
		[ThreadStatic] static List<Exception> fehler;

		public static void Sta(Action a) {
			Exception ex = null;
			Thread t = new Thread(() => {
				fehler = new List<Exception>();
				try { a(); } catch (Exception e) { ex = e; }
				if (ex == null && fehler.Count > 0) ex = fehler[0];
			});
			t.SetApartmentState(ApartmentState.STA);
			t.Start();
			if (!t.Join(TimeSpan.FromSeconds(120))) throw new TimeoutException("GUI-Thread hängt");
			if (ex != null) ExceptionDispatchInfo.Capture(ex).Throw();
		}

		/// <summary>Hauptform gezeigt, About-Box über das eigene öffentliche Feld unterdrückt.</summary>
		public static void MitHauptform(Action<Hauptform> rumpf) {
			Sta(() => {
				Registry.CurrentUser.DeleteSubKeyTree(RegSchluessel, false);
				Hauptform f = new Hauptform();
				f.bAboutUnterdruecken = true;
				f.Show();
				Application.DoEvents();
				try { rumpf(f); }
				finally {
					f.bTELLELORChanged = false;
					if (!f.IsDisposed) f.Close();
					f.Dispose();
				}
			});
		}

		/// <summary>Führt handeln einmal aus, sobald ein passendes Fenster offen ist (auch in modalen Schleifen).</summary>
		public static void Wenn(Func<Form, bool> passt, Action<Form> handeln) {
			List<Exception> f = fehler;
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 50;
			timer.Tick += (s, e) => {
				foreach (Form fo in Application.OpenForms) {
					if (fo.Visible && passt(fo)) {
						timer.Stop();
						try { handeln(fo); }
						catch (Exception ex) { f.Add(ex); fo.DialogResult = DialogResult.Cancel; }
						return;
					}
				}
			};
			timer.Start();
		}

		public static void Wenn<T>(Action<T> handeln) where T : Form {
			Wenn(fo => fo is T, fo => handeln((T)fo));
		}

		/// <summary>Beantwortet die nächste MessageBox mit antwort und merkt sich ihren Text.</summary>
		public static void Antworte(DialogResult antwort, List<string> texte = null) {
			Wenn(fo => fo.GetType().Name == "MessageBoxForm", fo => {
				if (texte != null) texte.Add(MeldungsText(fo));
				fo.DialogResult = antwort;
			});
		}

		/// <summary>Bedient den nächsten Standarddialog vom Typ T (Mono zeigt ihn in einer DialogForm).</summary>
		public static void ImDialog<T>(Action<T> handeln) where T : CommonDialog {
			Wenn(fo => fo.GetType().Name == "DialogForm" && Feld<object>(fo, "owner") is T,
			     fo => handeln(Feld<T>(fo, "owner")));
		}

		/// <summary>Gibt im nächsten Datei-Dialog (Monos FileDialog) den Pfad ein und bestätigt.</summary>
		public static void WaehleDatei(string pfad) {
			ImDialog<FileDialog>(fd => {
				Feld<ComboBox>(fd, "fileNameComboBox").Text = pfad;
				Feld<Button>(fd, "openSaveButton").PerformClick();
			});
		}

		public static string MeldungsText(Form fo) {
			foreach (FieldInfo fi in fo.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
				if (fi.FieldType == typeof(string) && fi.Name.Contains("text")) return (string)fi.GetValue(fo);
			return fo.Text;
		}

		public static T Feld<T>(object o, string name) {
			return (T)FeldInfo(o.GetType(), name).GetValue(o);
		}

		public static void Setze(object o, string name, object wert) {
			FeldInfo(o.GetType(), name).SetValue(o, wert);
		}

		static FieldInfo FeldInfo(Type t, string name) {
			for (Type b = t; b != null; b = b.BaseType) {
				FieldInfo fi = b.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (fi != null) return fi;
			}
			throw new MissingFieldException(t.Name, name);
		}

		public static object Rufe(object o, string name, params object[] args) {
			MethodInfo mi = o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try { return mi.Invoke(o, args); }
			catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); throw; }
		}

		public static void Klick(object dlg, string knopf) {
			Feld<Button>(dlg, knopf).PerformClick();
		}

		/// <summary>Schreibt eine .dlt-Datei im Format von ListeTextaerSpeichern.</summary>
		public static string SchreibeDlt(string datei, string[] kategorien, params string[] filme) {
			List<string> z = new List<string> { "// TELLELOR     Version 1.10", "", "[Kategorien]" };
			z.AddRange(kategorien);
			z.Add("[Filme]");
			z.AddRange(filme);
			z.Add("// Ende");
			File.WriteAllLines(datei, z);
			return datei;
		}

		/// <summary>Schreibt die Liste als .dlt in einen eigenen Ordner und lädt sie wie Öffnen.</summary>
		public static string LadeListe(Hauptform f, string[] kategorien, params string[] filme) {
			string dlt = SchreibeDlt(Path.Combine(TempOrdner(), "liste.dlt"), kategorien, filme);
			Xunit.Assert.True((bool)Rufe(f, "DateiLaden", dlt));
			return dlt;
		}

		public static string TempOrdner() {
			string d = Path.Combine(Path.GetTempPath(), "tellelor-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(d);
			return d;
		}
	}
}
