using System;
using System.Web;
using System.Web.Services.Protocols;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml.XPath;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.ImageProcessing;
using ICSharpCode.SharpZipLib.Zip;

namespace com.mivenia.transfer.dialogs
{
 /// <summary>
 /// Kontrollfenster für Migration und Transfer von Dateien.
 /// Bedient sich .Net-Klassen und Remote-Service.
 /// </summary>
 public partial class DlgTransferMain : Form
 {
  #region Benutzerdefinierten Typen
  /// <summary>
  /// Name für Aufrufszenarien.
  /// </summary>
  public enum ApplicationModus
  {
   /// <summary>
   /// Einzeltransfer angestoßen
   /// </summary>
   SingleFile,
   /// <summary>
   /// Multitransfer angestoßen
   /// </summary>
   MarkedFiles
  }
  #endregion Benutzerdefinierten Typen

  #region Variablen

  #region Private

  /// <summary>
  /// Matches a health-change callback that reports separate counts for informations, warnings and
  /// errors, so a receiver can show all three totals from one call.
  /// </summary>
  private delegate void LogManagerOnHealthChangedDelegate(int countInformations, int countWarnings, int countErrors);
  /// <summary>
  /// Has the same parameter list as a BackgroundWorker RunWorkerCompleted handler, so an existing
  /// completion handler can be wrapped in it unchanged.
  /// </summary>
  private delegate void TransMissionRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e);
  /// <summary>
  /// Any method that transfers one file by its path fits this signature. That lets the single-file
  /// and marked-files modes share one calling pattern.
  /// </summary>
  private delegate void TransmissionMethod(string filePath);
  /// <summary>
  /// Carries the progress value and its status text together, so both can be set in a single call.
  /// </summary>
  private delegate void SetProgressValueDelegate(int val, string message);
  /// <summary>
  /// Takes one flag that switches controls on or off as a group.
  /// </summary>
  private delegate void SetEnabledDelegate(bool enabled);
  /// <summary>
  /// Only two log levels exist here, information and error.
  /// </summary>
  private enum InfoEntry
  {
   /// <summary>
   /// Informationsnachricht protokollieren.
   /// </summary>
   Info,
   /// <summary>
   /// Fehlernachricht protkollieren.
   /// </summary>
   Error
  }

  /// <summary>
  /// Holds the metadata key names as compile-time constants; the type is never meant to carry data
  /// of its own. Because C# constants are copied into every place that uses them, changing a value
  /// changes the key text there too. Code that still expects the old text will then no longer
  /// match. The values are exact key strings, and their spelling is inconsistent. Some use umlauts
  /// ("Einfügedatum", "Auflösung", "IPTC-Überschrift"), while others are written out (Kuenstler,
  /// Dateigroesse). The field name Aufloesung also differs from its value "Auflösung". Matching is
  /// done on the value, so keep each string exactly as it is rather than normalising it to the
  /// field name.
  /// </summary>
  private struct MetaDataNames
  {
   /// <summary>
   /// Name für Schlagwort-Info
   /// </summary>
   public const String Schlagwort = "Schlagwort";
   /// <summary>
   /// Name für Kategorie-Info
   /// </summary>
   public const String Kategorie = "Kategorie";
   /// <summary>
   /// Name für Ort-Info
   /// </summary>
   public const String Ort = "Ort";
   /// <summary>
   /// Name für Person-Info
   /// </summary>
   public const String Person = "Person";
   /// <summary>
   /// Name für Bilddatum-Info
   /// </summary>
   public const String Bilddatum = "Bilddatum";
   /// <summary>
   /// Name für Bildbeschreibung-Info
   /// </summary>
   public const String Bildbeschreibung = "Bildbeschreibung";
   /// <summary>
   /// Name für Autor-Info
   /// </summary>
   public const String Autor = "Autor";
   /// <summary>
   /// Name für Kuenstler-Info
   /// </summary>
   public const String Kuenstler = "Kuenstler";
   /// <summary>
   /// Name für Kunstwerkdatum-Info
   /// </summary>
   public const String Kunstwerkdatum = "Kunstwerkdatum";
   /// <summary>
   /// Name für Einfügedatum-Info
   /// </summary>
   public const String Einfügedatum = "Einfügedatum";
   /// <summary>
   /// Name für Blitz-Info
   /// </summary>
   public const String Blitz = "Blitz";
   /// <summary>
   /// Name für Kameramarke-Info
   /// </summary>
   public const String Kameramarke = "Kameramarke";
   /// <summary>
   /// Name für Kameramodell-Info
   /// </summary>
   public const String Kameramodell = "Kameramodell";
   /// <summary>
   /// Name für Uhrzeit-Info
   /// </summary>
   public const String Uhrzeit = "Uhrzeit";
   /// <summary>
   /// Name für Blende-Info
   /// </summary>
   public const String Blende = "Blende";
   /// <summary>
   /// Name für Fokus-Info
   /// </summary>
   public const String Fokus = "Fokus";
   /// <summary>
   /// Name für Belichtungszeit-Info
   /// </summary>
   public const String Belichtungszeit = "Belichtungszeit";
   /// <summary>
   /// Name für Brennweite-Info
   /// </summary>
   public const String Brennweite = "Brennweite";
   /// <summary>
   /// Name für Dateierweiterung-Info
   /// </summary>
   public const String Dateierweiterung = "Dateierweiterung";
   /// <summary>
   /// Name für Auflösung-Info
   /// </summary>
   public const String Aufloesung = "Auflösung";
   /// <summary>
   /// Name für IPTC-Autor-Info
   /// </summary>
   public const String IPTCAutor = "IPTC-Autor";
   /// <summary>
   /// Name für IPTC-Überschrift-Info
   /// </summary>
   public const String IPTCUeberschrift = "IPTC-Überschrift";
   /// <summary>
   /// Name für IPTC-Infos-Info
   /// </summary>
   public const String IPTCInfos = "IPTC-Infos";
   /// <summary>
   /// Name für IPTC-Autorname-Info
   /// </summary>
   public const String IPTCAutorname = "IPTC-Autorname";
   /// <summary>
   /// Name für IPTC-Titel-Info
   /// </summary>
   public const String IPTCTitel = "IPTC-Titel";
   /// <summary>
   /// Name für IPTC-Rechte-Info
   /// </summary>
   public const String IPTCRechte = "IPTC-Rechte";
   /// <summary>
   /// Name für IPTC-Stadt-Info
   /// </summary>
   public const String IPTCStadt = "IPTC-Stadt";
   /// <summary>
   /// Name für IPTC-Staat-Info
   /// </summary>
   public const String IPTCStaat = "IPTC-Staat";
   /// <summary>
   /// Name für IPTC-Land-Info
   /// </summary>
   public const String IPTCLand = "IPTC-Land";
   /// <summary>
   /// Name für IPTC-AuftraggeberCode-Info
   /// </summary>
   public const String IPTCAuftraggeberCode = "IPTC-AuftraggeberCode";
   /// <summary>
   /// Name für IPTC-Copyright-Info
   /// </summary>
   public const String IPTCCopyright = "IPTC-Copyright";
   /// <summary>
   /// Name für IPTC-Dringlichkeit-Info
   /// </summary>
   public const String IPTCDringlichkeit = "IPTC-Dringlichkeit";
   /// <summary>
   /// Name der Datei als Schlagwort.
   /// </summary>
   public const String Dateiname = "Dateiname";
   /// <summary>
   /// Dateigröße als Schlagwort.
   /// </summary>
   public const String Dateigroesse = "Dateigroesse";
  }

  #endregion Privat

  #region Public

  /// <summary>
  /// Skalierung der konvertierten Dateien.
  /// </summary>
  public enum DateiSkalierung
  {
   /// <summary>
   /// Nach Auflösung skalieren.
   /// </summary>
   Aufloesung,
   /// <summary>
   /// Nach Kantenlänge skalieren.
   /// </summary>
   Dimension,
   /// <summary>
   /// Nach Prozentwert skalieren.
   /// </summary>
   Prozentwert
  }

  /// <summary>
  /// Art der Farbkonvertierung.
  /// </summary>
  public enum Farbraum
  {
   /// <summary>
   /// RGB-Konvertierung.
   /// </summary>
   Rgb,
   /// <summary>
   /// CMYK-Konvertierung.
   /// </summary>
   Cmyk,
   /// <summary>
   /// Graustufen-Konvertierung.
   /// </summary>
   Grey,
   /// <summary>
   /// Keine Farbraum-Konvertierung; Originalfarben unverändert übernehmen.
   /// </summary>
   Original
  }

  /// <summary>
  /// Gibt die im Zuge der Bereitstellung durchgeführten Schritte zurück.
  /// </summary>
  /// <param name="message">Was wird gerade gemacht.</param>
  /// <param name="total">Gesamtanzahl zu Bearbeitender.</param>
  /// <param name="current">Wievielte wird gerade bearbeitet.</param> 
  public delegate void VcConversionStepDelegate(String message, int total, int current);
  /// <summary>
  /// Dateiname des erfolgreich konvertierten Films.
  /// </summary>
  /// <param name="filename">Dateiname des konvertierten Films.</param>
  public delegate void VcFilmConvertedDelegate(String filename);
  /// <summary>
  /// Aufruf, falls ein Film auf mehrere Scheiben verteilt wird.
  /// </summary>
  /// <param name="filenamePart1">Dateiname der ersten, also vorderen Scheibe.</param>
  /// <param name="filenamePart2">Dateiname der zweiten, also hinteren Scheibe.</param>
  public delegate void VcFilmSplittedDelegate(String filenamePart1, String filenamePart2);
  #endregion Public
  #endregion Variablen
 }
}
