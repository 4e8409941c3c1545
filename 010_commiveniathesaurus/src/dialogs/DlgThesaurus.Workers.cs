/*
 * Runs the dialog's background jobs: reading a separated text file into a tree, importing
 * parent-child links and synonym pairs into Mivenia32 (or only drawing them in a tree view during
 * a simulation), and spell checking tree nodes. Each DoWork method checks for cancellation at its
 * start and once per line or node, and shows a DlgProgress whose cancel action is
 * ThreadsAbbrechen, which asks every busy worker to stop. Terms bound for Mivenia32 first go
 * through CorrectWrongChars and then TruncateUmlaute, so that their umlaut-weighted length fits
 * the MaxLen limit of their group. Those two helpers count every change in
 * _countBegriffeKorrigiert and _countBegriffeGekuerzt. AddTreeElements and SimulationBegriffsBaum
 * change controls, so they move themselves onto the UI thread when a worker calls them.
 */
namespace com.mivenia.thesaurus.dialogs
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;
    using global::com.mivenia.framework.common.logging;
    using global::com.mivenia.framework.common.ui.XMessageBox;
    using global::com.mivenia.miveniaThesaurus;
    using global::com.mivenia.thesaurus.core;
    using ICSharpCode.SharpZipLib.Zip;

    public partial class DlgThesaurus : Form
    {
        #region Background Worker
        /// <summary>
        /// Requests a stop from each busy worker, and is used as the AbbruchMethode of the progress
        /// dialogs. CancelAsync only sets CancellationPending, so each worker stops at its next
        /// CheckUserCancelation call and not at once.
        /// </summary>
        private void ThreadsAbbrechen()
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_downloadService.IsBusy)
                {
                    _downloadService.CancelAsync();
                    // Records in a field that this download was stopped here and did not end by
                    // itself.
                    _downloadCanceled = true;
                }
                if (_unzipService.IsBusy)
                {
                    _unzipService.CancelAsync();
                    _unzipCanceled = true;
                }
                if (_threadReadFile.IsBusy)
                {
                    _threadReadFile.CancelAsync();
                    // A stopped file read can leave a partly built tree behind, because
                    // AddTreeElements adds one line at a time, so Clear() runs and _bFileVisible
                    // is set to false.
                    Clear();
                    _bFileVisible = false;
                }
                if (_threadReadWortSynoyme.IsBusy)
                {
                    _threadReadWortSynoyme.CancelAsync();
                }
                if (_threadReadWortBaum.IsBusy)
                {
                    _threadReadWortBaum.CancelAsync();
                }
                if (_threadReadOrtSynoyme.IsBusy)
                {
                    _threadReadOrtSynoyme.CancelAsync();
                }
                if (_threadReadOrtBaum.IsBusy)
                {
                    _threadReadOrtBaum.CancelAsync();
                }
                if (_threadReadKategorieSynoyme.IsBusy)
                {
                    _threadReadKategorieSynoyme.CancelAsync();
                }
                if (_threadCheckSpell.IsBusy)
                {
                    _threadCheckSpell.CancelAsync();
                }
                if (_threadReadKategorieBaum.IsBusy)
                {
                    _threadReadKategorieBaum.CancelAsync();
                }
            }
        }

        /// <summary>
        /// Gibt zurück ob der User den Thread abbrechen möchte.
        /// </summary>
        /// <param name="sender">der aufrufende Thread</param>
        /// <param name="e">EventArgs</param>
        /// <returns>true oder false, je nachdem ob der Thread abgebrochen werden soll oder nicht</returns>
        private static bool CheckUserCancelation(object sender, DoWorkEventArgs e)
        {
            // Returns true only when sender is a BackgroundWorker with CancellationPending set. In
            // that case it also sets e.Cancel, so RunWorkerCompleted sees the run as cancelled.
            // Callers must return right after a true result. Any other sender gives false.
            using (LogManager.GetTracer(Logger))
            {
                var worker = sender as BackgroundWorker;
                if (worker != null && worker.CancellationPending)
                {
                    e.Cancel = true;
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Die DLL die Mivenia anbietet zum Aufruf des Thesaurus, prüft nicht wie 
        /// lange ein TEXT sein darf. Da die Umlaute aber unter Umständen als zwei Zeichen 
        /// dargestellt werden, darum eigene Länge ermitteln die Umlaute mehr zählt.
        /// </summary>
        /// <param name="text">String zur Längenprüfung</param>
        /// <returns>Der berechnete Wert.</returns>
        private static int StringLengthUmlaute(string text)
        {
            // Adds one extra count for each ä, Ä, ö, Ö, ü, Ü and ß, so these characters weigh two.
            // Example: "Größe" has 5 characters plus one ö and one ß, which gives 7. A null text
            // throws.
            using (LogManager.GetTracer(Logger))
            {
                var len = text.Length;
                // Splitting on a character gives one part more than it has occurrences. For
                // example, "ää" splits into 3 empty parts, which gives 2.
                int aUmlaute = text.Split('ä').Length - 1;
                aUmlaute += text.Split('Ä').Length - 1;
                aUmlaute += text.Split('ö').Length - 1;
                aUmlaute += text.Split('Ö').Length - 1;
                aUmlaute += text.Split('ü').Length - 1;
                aUmlaute += text.Split('Ü').Length - 1;
                aUmlaute += text.Split('ß').Length - 1;
                return (len + aUmlaute);
            }
        }
        /// <summary>
        /// Kürzt den String solange bis die Länge passt.
        /// </summary>
        /// <param name="text">der zu kürzende String</param>
        /// <param name="maxLen">Länge auf die gekürzt werden soll</param>
        /// <returns></returns>
        private string TruncateUmlaute(string text, int maxLen)
        {
            // Drops one character at a time from the end until the weighted length is no more than
            // maxLen. Example with maxLen 15: "Größenänderung" weighs 14 + 3 = 17. It loses "g"
            // (16) and then "n", ending as "Größenänderu" at 12 + 3 = 15. With maxLen 0 the result
            // is empty.
            using (LogManager.GetTracer(Logger))
            {
                string textNew = text;
                while (StringLengthUmlaute(textNew) > maxLen)
                {
                    textNew = textNew.Substring(0, textNew.Length - 1);
                }
                // The counter and the warning apply only when at least one character was cut. An
                // input that already fits is returned unchanged and not counted.
                if (textNew.Length < text.Length)
                {
                    _countBegriffeGekuerzt++;
                    Logger.Warn("Der Begriff " + text + " wird auf gekürzt zu " + textNew);
                }

                return textNew;
            }
        }
        /// <summary>
        /// Prüft ob der String ungültige Zeichen enthält.
        /// </summary>
        /// <param name="toCheck">String zur Prüfung.</param>
        /// <returns>Gibt true zurück wenn der String ungültige Zeichen enthält.</returns>
        private static bool ContainsWrongChars(string toCheck)
        {
            // Returns true at the first character from MiveniaWrongChars that appears in toCheck.
            // An empty set of characters, or an empty string, gives false.
            using (LogManager.GetTracer(Logger))
            {
                foreach (var wrongChar in MiveniaWrongChars)
                {
                    if (toCheck.IndexOf(wrongChar) != -1)
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        /// <summary>
        /// Ersetzt ungültige Zeichen gegen ein gültiges.
        /// </summary>
        /// <param name="toCorrect">String zur Korrektur</param>
        /// <returns>Der korrekte String.</returns>
        private string CorrectWrongChars(string toCorrect)
        {
            // Replaces every occurrence of each character in MiveniaWrongChars with '?'. The
            // counter rises once per corrected term, not once per replaced character. The early
            // return keeps unchanged terms out of the counter and the log.
            using (LogManager.GetTracer(Logger))
            {
                if (!ContainsWrongChars(toCorrect))
                {
                    return toCorrect;
                }
                var corrected = toCorrect;
                foreach (var wrongChar in MiveniaWrongChars)
                {
                    if (corrected.IndexOf(wrongChar) != -1)
                    {
                        // Replace changes every occurrence at once. The IndexOf check above only
                        // skips characters that are absent and has no effect on the result.
                        corrected = corrected.Replace(wrongChar, '?');
                    }
                }
                _countBegriffeKorrigiert++;
                Logger.Warn("Der Begriff " + toCorrect + " enthält ungültige Zeichen - diese wurden ersetzt zu " + corrected);
                return corrected;
            }
        }
        /// <summary>
        /// Aufgerufen vom Background Worker - liest die ausgewählten Zeilen ein und 
        /// importiert die notwendigen Elemente als Synonyme.
        /// Schreibt die Synonyme in die Datenbank
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="beg">welche Begriffsgruppe wird importiert</param>
        private void ImportBaumIntoMivenia(
            object sender, DoWorkEventArgs e, Ordnungsbegriff beg)
        {
            // Splits each selected line on the first character of _seperator and links consecutive
            // non-empty fields as parent and child under the root wurzelStr. Example with ';':
            // "A;B;;C" gives the links A→B and B→C, because empty fields are skipped. The first
            // non-empty field of a line is used as parent exactly as read. Each later child is
            // corrected and truncated before it is passed on, and it then serves as the parent of
            // the next link.
            using (LogManager.GetTracer(Logger))
            {
                if (CheckUserCancelation(sender, e))
                {
                    return;
                }
                // For an Ordnungsbegriff value not handled here, caption and wurzelStr stay empty.
                var wurzelStr = "";
                var caption = "";
                switch (beg)
                {
                    case Ordnungsbegriff.Schlagworte:
                        caption = "Schlagwortbaum importieren";
                        wurzelStr = "Schlagworte";
                        break;
                    case Ordnungsbegriff.Orte:
                        caption = "Ortbaum importieren";
                        wurzelStr = "Orte";
                        break;
                    case Ordnungsbegriff.Kategorien:
                        caption = "Kategoriebaum importieren";
                        wurzelStr = "Kategorien";
                        break;
                }
                // Keeps the root name of this import in a field of the dialog.
                _wurzelImMiveniaBaum = wurzelStr;
                // In simulation mode the tree is only drawn in the dialog; Mivenia32 is never
                // called.
                if (_bSimulation)
                {
                    caption += " (Simulation)";
                    _simulationDurchgefuehrt = true;
                    _countBegriffeGekuerzt = 0;
                    _countBegriffeKorrigiert = 0;
                }
                using (var progress = new DlgProgress(this))
                {
                    progress.ProgressCaption = caption;
                    progress.Maximum = _countLines;
                    // Cancellation is checked once per line, so after Cancel is pressed the
                    // current line still finishes.
                    progress.AbbruchMethode = ThreadsAbbrechen;
                    //import csv lines
                    foreach (var line in SelectedCsvLines)
                    {
                        if (CheckUserCancelation(sender, e))
                        {
                            return;
                        }
                        var words = line.Split(_seperator[0]);
                        // A line with a single field has no pair to link and is skipped without a
                        // progress step.
                        if (words.Length <= 1)
                        {
                            continue;
                        }
                        var preWord = "";
                        foreach (var pixWord in words)
                        {
                            if (pixWord.Length <= 0)
                            {
                                continue;
                            }
                            // The first non-empty field makes no call and only becomes the parent
                            // of the next one.
                            if (preWord.Length == 0)
                            {
                                preWord = pixWord;
                                continue;
                            }
                            // A field equal to its parent, as in "A;A;B", is skipped and the
                            // parent stays the same, so only A→B is linked.
                            if (preWord.Equals(pixWord))
                            {
                                continue;
                            }
                            progress.ProgressText = preWord + " -> " + pixWord;
                            var child = pixWord;
                            if (_bSimulation)
                            {
                                // In simulation child keeps the raw word. SimulationBegriffsBaum
                                // applies the correction and truncation itself, and only to the
                                // node text, which is why the counters were reset above.
                                SimulationBegriffsBaum(pixWord, preWord, wurzelStr);
                            }
                            else
                            {
                                switch (beg)
                                {
                                    case Ordnungsbegriff.Schlagworte:
                                        {
                                            // The length test uses the raw word, and the word is
                                            // corrected before truncation in both branches. A word
                                            // that is too long and contains wrong characters is
                                            // therefore first changed to '?' and then cut. If
                                            // correcting it removed umlauts, TruncateUmlaute may
                                            // cut nothing.
                                            if (StringLengthUmlaute(pixWord) > MaxLenSchlagwort)
                                            {
                                                var czPixWordKorrig = CorrectWrongChars(pixWord);
                                                var czTrunc = TruncateUmlaute(czPixWordKorrig, MaxLenSchlagwort);
                                                child = czTrunc;
                                                // A failed call is only logged. The import goes on,
                                                // and the rejected child still becomes the parent of
                                                // the next link.
                                                if (!Mivenia32.WortBaum(czTrunc, preWord, wurzelStr))
                                                {
                                                    Logger.Warn("Das Schlagwort " + czTrunc + " konnte nicht in den Schlagwortbaum aufgenommen werden.");
                                                }
                                            }
                                            else
                                            {
                                                var czPixWordKorrigiert = CorrectWrongChars(pixWord);
                                                child = czPixWordKorrigiert;
                                                if (!Mivenia32.WortBaum(czPixWordKorrigiert, preWord, wurzelStr))
                                                {
                                                    Logger.Warn("Das Schlagwort " + czPixWordKorrigiert + " konnte nicht in den Schlagwortbaum aufgenommen werden.");
                                                }
                                            }
                                        }
                                        break;
                                    case Ordnungsbegriff.Orte:
                                        {
                                            // Same steps as for Schlagworte, with the MaxLenOrt
                                            // limit and Mivenia32.OrtBaum.
                                            if (StringLengthUmlaute(pixWord) > MaxLenOrt)
                                            {
                                                var czPixWordKorrig = CorrectWrongChars(pixWord);
                                                var czTrunc = TruncateUmlaute(czPixWordKorrig, MaxLenOrt);
                                                child = czTrunc;
                                                if (!Mivenia32.OrtBaum(czTrunc, preWord, wurzelStr))
                                                {
                                                    Logger.Warn("Der Ort " + czTrunc + " konnte nicht in den Ortbaum aufgenommen werden.");
                                                }
                                            }
                                            else
                                            {
                                                var czPixWordKorrigiert = CorrectWrongChars(pixWord);
                                                child = czPixWordKorrigiert;
                                                if (!Mivenia32.OrtBaum(czPixWordKorrigiert, preWord, wurzelStr))
                                                {
                                                    Logger.Warn("Der Ort " + czPixWordKorrigiert + " konnte nicht in den Ortbaum aufgenommen werden.");
                                                }
                                            }
                                        }
                                        break;
                                    case Ordnungsbegriff.Kategorien:
                                        {
                                            // Same steps as for Schlagworte, with the
                                            // MaxLenKategorie limit and Mivenia32.KategorieBaum.
                                            if (StringLengthUmlaute(pixWord) > MaxLenKategorie)
                                            {
                                                var tmpPixWord = CorrectWrongChars(pixWord);
                                                var czTrunc = TruncateUmlaute(tmpPixWord, MaxLenKategorie);
                                                child = czTrunc;
                                                if (
                                                    !Mivenia32.KategorieBaum(czTrunc, preWord,
                                                        wurzelStr))
                                                {
                                                    Logger.Warn("Die Kategorie " + czTrunc + " konnte nicht in den Kategoriebaum aufgenommen werden.");
                                                }
                                            }
                                            else
                                            {
                                                var czPixWordKorrigiert = CorrectWrongChars(pixWord);
                                                child = czPixWordKorrigiert;
                                                if (
                                                    !Mivenia32.KategorieBaum(czPixWordKorrigiert, preWord,
                                                        wurzelStr))
                                                {
                                                    Logger.Warn("Die Kategorie " + czPixWordKorrigiert + " konnte nicht in den Kategoriebaum aufgenommen werden.");
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                            // preWord is set to the word as it went to mivenia, corrected and
                            // truncated, so the next link finds its parent under that name.
                            preWord = child;
                        }
                        // One step per line that has at least two fields. Lines skipped above make
                        // no step.
                        progress.PerformStep();
                    }
                }

                // In simulation mode these counters were reset at the start of this run. In a real
                // import they also include earlier runs, because nothing here resets them.
                // The status label is set on the UI thread.
                MethodInvoker showCounts = delegate
                {
                    // This sets the label and replaces its text. The corrections message below is
                    // appended, so if only corrections happened it follows whatever text the label
                    // already held.
                    if (_countBegriffeGekuerzt > 0)
                    {
                        toolStripStatusFileName.Text = "Die " + _countBegriffeGekuerzt +
                                        " roten Begriffe wurden gekürzt!";
                    }
                    if (_countBegriffeKorrigiert > 0)
                    {
                        toolStripStatusFileName.Text += " Die " + _countBegriffeKorrigiert +
                                        " roten Begriffe wurden korrigiert!";
                    }
                };
                // Invoke is synchronous, so the worker waits until the label is set.
                if (InvokeRequired)
                    Invoke(showCounts);
                else
                    showCounts();
            }
        }

        /// <summary>
        /// Adds one simulated link to the Mivenia tree view. Missing root-level nodes for the
        /// parent and the child are created in blue. The child is coloured red and renamed when its
        /// weighted length is over the limit of its root or when it contains wrong characters. It
        /// is then moved under its parent. Example: the links A→B and then B→C first create B under
        /// the root and move it under A, then move C under that B.
        /// </summary>
        private void SimulationBegriffsBaum(string begriff, string basis, string wurzel)
        {
            using (LogManager.GetTracer(Logger))
            {
                if (_tvMivenia.InvokeRequired)
                {
                    // BeginInvoke followed by EndInvoke blocks the worker until the UI thread has
                    // placed the node, so links are drawn in the order they are read.
                    var m = _tvMivenia.BeginInvoke(
                        new SimulationDelegate(SimulationBegriffsBaum), begriff, basis, wurzel);
                    _tvMivenia.EndInvoke(m);
                    return;
                }

                var treeNodeWurzel = FindMiveniaNode(wurzel);
                var treeNodeBasis = FindMiveniaNode(basis);

                // A missing parent is created under the root and coloured blue to show it as new.
                // FindMiveniaNode(wurzel) must find the root, or the Add throws.
                if (treeNodeBasis == null)
                {
                    treeNodeWurzel.Nodes.Add(basis, basis);
                    treeNodeBasis = FindMiveniaNode(basis);
                    treeNodeBasis.ForeColor = Color.Blue;
                }

                var wordNode = FindMiveniaNode(begriff);
                if (wordNode == null)
                {
                    treeNodeWurzel.Nodes.Add(begriff, begriff);
                    wordNode = FindMiveniaNode(begriff);
                    wordNode.ForeColor = Color.Blue;
                }

                // An unknown root name keeps the limit at 0, so any non-empty term counts as too
                // long and is truncated to an empty text.
                int maxLenAktuell = 0;
                switch (wurzel)
                {
                    case "Kategorien":
                        maxLenAktuell = MaxLenKategorie;
                        break;
                    case "Orte":
                        maxLenAktuell = MaxLenOrt;
                        break;
                    case "Schlagworte":
                        maxLenAktuell = MaxLenSchlagwort;
                        break;
                }
                if (StringLengthUmlaute(begriff) > maxLenAktuell)
                {
                    wordNode.ForeColor = Color.Red;
                    wordNode.Text = TruncateUmlaute(begriff, maxLenAktuell);
                }

                // This checks the node text, which may already be truncated, or the text of a node
                // found in the tree, not the begriff argument.
                if (ContainsWrongChars(wordNode.Text))
                {
                    wordNode.ForeColor = Color.Red;
                    wordNode.Text = CorrectWrongChars(wordNode.Text);
                }
                // Clone copies the node together with its children. Removing the original
                // afterwards moves the whole branch, so the term appears once, under its new
                // parent.
                treeNodeBasis.Nodes.Add((TreeNode)wordNode.Clone());
                wordNode.Remove();
            }
        }

        /// <summary>
        /// Aufgerufen vom Background Worker - $liest die ausgewählten Zeilen ein und 
        /// importiert die notwendigen Elemente als Synonyme.
        /// Schreibt die Synonyme in die Datenbank
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        /// <param name="beg">welche Begriffsgruppe wird importiert</param>
        private void ImportSynonymeIntoMivenia(
            object sender, DoWorkEventArgs e, Ordnungsbegriff beg)
        {
            // Connects every pair of fields in each selected line: words[i] is the main word and
            // each later words[j] is its synonym. Example: "A;B;C" makes three calls, A–B, A–C and
            // B–C, so n fields make n(n-1)/2 calls. There is no simulation branch, so every pair
            // goes to Mivenia32.
            using (LogManager.GetTracer(Logger))
            {
                if (CheckUserCancelation(sender, e))
                {
                    return;
                }

                var caption = "";
                switch (beg)
                {
                    case Ordnungsbegriff.Schlagworte:
                        caption = "Schlagwort-Synonyme importieren";
                        break;
                    case Ordnungsbegriff.Orte:
                        caption = "Ort-Synonyme importieren";
                        break;
                    case Ordnungsbegriff.Kategorien:
                        caption = "Kategorie-Synonyme importieren";
                        break;
                }
                using (var progress = new DlgProgress(this))
                {
                    progress.ProgressCaption = caption;
                    progress.Maximum = _countSelected;
                    progress.AbbruchMethode = ThreadsAbbrechen;

                    // Any Ordnungsbegriff other than Orte or Kategorien uses the Schlagwort limit
                    // for the main word.
                    var maxLen = beg == Ordnungsbegriff.Orte ? MaxLenOrt : beg == Ordnungsbegriff.Kategorien ? MaxLenKategorie : MaxLenSchlagwort;
                    //import csv lines
                    foreach (var line in SelectedCsvLines)
                    {
                        if (CheckUserCancelation(sender, e))
                        {
                            return;
                        }

                        var words = line.Split(_seperator[0]);
                        if (words.Length <= 1)
                        {
                            continue;
                        }
                        for (int i = 0; i < words.Length; i++)
                        {
                            // mainWord is corrected and truncated as the synonym is.
                            var mainWord = TruncateUmlaute(CorrectWrongChars(words[i]), maxLen);
                            // Skips empty fields, and main words that truncation left empty.
                            if (mainWord.Length <= 0)
                            {
                                continue;
                            }
                            // Starting at i + 1 pairs each two positions once and never pairs a
                            // position with itself. Equal words in different fields are still
                            // paired.
                            for (int j = i + 1; j < words.Length; j++)
                            {
                                var synWord = words[j];
                                // Fields are not trimmed, so a field of spaces counts as
                                // non-empty.
                                if (synWord.Length <= 0)
                                {
                                    continue;
                                }

                                progress.ProgressText = mainWord + "-> " + synWord;

                                switch (beg)
                                {
                                    case Ordnungsbegriff.Schlagworte:
                                        {
                                            // As in the tree import, the raw length decides
                                            // whether to truncate, and the synonym is corrected
                                            // before it is cut.
                                            if (StringLengthUmlaute(synWord) > MaxLenSchlagwort)
                                            {
                                                var czSynWordKorrig = CorrectWrongChars(synWord);
                                                var czTrunc = TruncateUmlaute(czSynWordKorrig, MaxLenSchlagwort);
                                                // A rejected connection is only logged, and the loop
                                                // goes on with the next pair.
                                                if (!Mivenia32.WortConnect(mainWord, czTrunc))
                                                {
                                                    Logger.Warn("Das Schlagwort " + czTrunc + " konnte nicht in den Schlagwortbaum aufgenommen werden.");
                                                }
                                            }
                                            else
                                            {
                                                var czSynWordKorrigiert = CorrectWrongChars(synWord);
                                                if (!Mivenia32.WortConnect(mainWord, czSynWordKorrigiert))
                                                {
                                                    Logger.Warn("Das Schlagwort " + czSynWordKorrigiert + " konnte nicht in den Schlagwortbaum aufgenommen werden.");
                                                }
                                            }
                                        }
                                        break;
                                    case Ordnungsbegriff.Orte:
                                        {
                                            if (StringLengthUmlaute(synWord) > MaxLenOrt)
                                            {
                                                var czSynWordKorrig = CorrectWrongChars(synWord);
                                                var czTrunc = TruncateUmlaute(czSynWordKorrig, MaxLenOrt);
                                                if (!Mivenia32.OrtConnect(mainWord, czTrunc))
                                                {
                                                    Logger.Warn("Der Ort " + czTrunc + " konnte nicht in den Ortbaum aufgenommen werden.");
                                                }
                                            }
                                            else
                                            {
                                                var czSynWordKorrigiert = CorrectWrongChars(synWord);
                                                if (!Mivenia32.OrtConnect(mainWord, czSynWordKorrigiert))
                                                {
                                                    Logger.Warn("Der Ort " + czSynWordKorrigiert + " konnte nicht in den Ortbaum aufgenommen werden.");
                                                }
                                            }
                                        }
                                        break;
                                    case Ordnungsbegriff.Kategorien:
                                        {
                                            if (StringLengthUmlaute(synWord) > MaxLenKategorie)
                                            {
                                                var czSynWordKorrig = CorrectWrongChars(synWord);
                                                var czTrunc = TruncateUmlaute(czSynWordKorrig, MaxLenKategorie);
                                                if (!Mivenia32.KategorieConnect(mainWord, czTrunc))
                                                {
                                                    Logger.Warn("Die Kategorie " + czTrunc + " konnte nicht in den Kategoriebaum aufgenommen werden.");
                                                }
                                            }
                                            else
                                            {
                                                var czSynWordKorrigiert = CorrectWrongChars(synWord);
                                                if (!Mivenia32.KategorieConnect(mainWord, czSynWordKorrigiert))
                                                {
                                                    Logger.Warn("Die Kategorie " + czSynWordKorrigiert + " konnte nicht in den Kategoriebaum aufgenommen werden.");
                                                }
                                            }
                                        }
                                        break;
                                }
                            }
                        }
                        // One step per line with at least two fields.
                        progress.PerformStep();
                    }
                }
            }
        }

        /// <summary>
        /// Wird aufgerufen wenn der Thread zur Rechtschreibprüfung gestartet wird.
        /// Prüft ob die selektierten Zeilen im Mivenia Lexikon enthalten ist
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThreadCheckSpellDoWork(object sender, DoWorkEventArgs e)
        {
            // Collects every node of _currentTreeViewInContext through GetAllNodes and passes each
            // node, the thesaurus and the progress dialog to Spellcheck, checking for cancellation
            // before each node. The nodes are recoloured later, in
            // ThreadCheckSpellRunWorkerCompleted, from _spellResults.
            using (LogManager.GetTracer(Logger))
            {
                if (CheckUserCancelation(sender, e))
                {
                    return;
                }

                using (var progress = new DlgProgress(this))
                {
                    progress.ProgressCaption = @"Rechtschreibkontrolle";
                    progress.ProgressText = "";
                    progress.AbbruchMethode = ThreadsAbbrechen;
                    progress.Refresh();
                    var nodes = GetAllNodes(_currentTreeViewInContext);
                    progress.Maximum = nodes.Count;
                    // Runs before the loop, ahead of the counts that the completion handler reads
                    // from _thesaurus.
                    _thesaurus.ClearStatistics();
                    foreach (var node in nodes)
                    {
                        if (CheckUserCancelation(sender, e))
                        {
                            return;
                        }

                        Spellcheck(sender, e, node, _thesaurus, progress);
                    }
                }
            }
        }
        /// <summary>
        /// Aufgerufen nach Beendigung des Rechtschreibcheck, das Ergebnis wird am Form dargestellt.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThreadCheckSpellRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Recolours each node in _spellResults and shows a summary. It does not look at
            // e.Cancelled or e.Error, so after a cancel it still applies whatever _spellResults
            // holds and shows the counts. Black means correct. Green means only the case was wrong
            // and the node was renamed. Red means the term was not found.
            using (LogManager.GetTracer(Logger))
            {
                using (var progress = new DlgProgress(this))
                {
                    progress.ProgressCaption = @"Aktualisiere Baum";
                    progress.ProgressText = "";
                    progress.AbbruchMethode = ThreadsAbbrechen;
                    progress.Refresh();
                    progress.Maximum = _spellResults.Keys.Count;
                    foreach (var node in _spellResults.Keys)
                    {
                        var result = _spellResults[node];
                        if (result.CorrectSpell)
                        {
                            node.ForeColor = Color.Black;
                        }
                        else if (result.OnlyCaseWrong)
                        {
                            // RenameDb receives the old node text, so it has to run before
                            // node.Text is overwritten.
                            RenameDb(node.Text, result.CorrectWord);
                            node.Text = result.CorrectWord;
                            node.ForeColor = Color.Green;
                        }
                        else
                        {
                            node.ForeColor = Color.Red;
                        }
                        progress.PerformStep();
                    }
                }
                // The tree view is shown again and its layout resumed only after every node has
                // been recoloured.
                _currentTreeViewInContext.ResumeLayout();
                _currentTreeViewInContext.Visible = true;
                // The placeholders map to CountWrong ({0}), CountWrongCase ({1}) and CountCorrect
                // ({2}) of _thesaurus.
                XMessageBox.Show(
                    this,
                    string.Format(
                        "Bei der Prüfung wurden " + "folgende Ergebnisse ermittelt:" + Environment.NewLine +
                        Environment.NewLine +
                        "{0} Begriffe konnten im Lexikon nicht gefunden werden," + Environment.NewLine +
                        "    diese sind nun rot gefärbt." + Environment.NewLine +
                        Environment.NewLine +
                        "{1} Begriffe wurden automatisch korrigiert, " + Environment.NewLine +
                        "    es wurde die Groß- Kleinschreibung korrigiert." + Environment.NewLine +
                        "    Diese Begriffe sind nun grün gefärbt." + Environment.NewLine +
                        Environment.NewLine +
                        "{2} Begriffe wurden erfolgreich geprüft.", _thesaurus.CountWrong, _thesaurus.CountWrongCase,
                        _thesaurus.CountCorrect),
                    "Rechtschreibprüfung abgeschlossen", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Returns true when every entry is empty or only whitespace, and also for an empty
        /// sequence. A null entry throws at Trim.
        /// </summary>
        private static bool AllEntriesAreEmpty(IEnumerable<string> entries)
        {
            using (LogManager.GetTracer(Logger))
            {
                foreach (var entry in entries)
                {
                    var trimedEntry = entry.Trim();
                    if (!string.IsNullOrEmpty(trimedEntry))
                    {
                        return false;
                    }
                }

                return true;
            }
        }


        /// <summary>
        /// Fügt die selektierten Elemente in die Liste ein
        /// </summary>
        /// <param name="line">Zeile aus der aktuellen Datei die gelesen wird</param>
        private void AddTreeElements(string line)
        {
            // Adds one line to _treeData as a chain: the first field is a top-level node and each
            // later field is a child of the one before. It also adds the path text to
            // _lstBoxAllItems. Called from the worker, it posts itself with BeginInvoke and
            // returns without waiting. Example with ';': "A;B;C" and then "A;B;D" build one branch
            // A→B with the children C and D, and list "A <- B <- C" and "A <- B <- D".
            using (LogManager.GetTracer(Logger))
            {
                if (_lstBoxAllItems.InvokeRequired)
                {
                    _lstBoxAllItems.BeginInvoke(new MethodStringDelegate(AddTreeElements), line);
                    return;
                }

                if (string.IsNullOrEmpty(line))
                {
                    return;
                }
                var words = line.Split(_seperator[0]);
                if (AllEntriesAreEmpty(words))
                {
                    return;
                }
                var selName = "";
                TreeNode selected = null;
                // The top-level node is looked up by its trimmed key among the root nodes only, so
                // a line that starts with an existing first field reuses that node.
                var strPreName = words[0].Trim();
                if (_treeData.Nodes.ContainsKey(strPreName))
                {
                    var nodes = _treeData.Nodes.Find(strPreName, false);
                    selected = nodes[0];
                }
                else if (!_treeData.Nodes.ContainsKey(strPreName))
                {
                    selected = _treeData.Nodes.Add(strPreName, strPreName);

                    // A new top-level name that was already recorded from another line gets a name
                    // from GetUniqueEntry, red text and a tooltip. Its tree key stays strPreName,
                    // so later lines that start the same way still find it.
                    if (!_importTreenodes.ContainsKey(strPreName))
                    {
                        _importTreenodes.Add(strPreName, selected);
                    }
                    else
                    {
                        _countNotUnique++;
                        var name = GetUniqueEntry(strPreName);
                        _importTreenodes.Add(name, selected); //speichern Row nach Zählung
                        selected.Text = name;
                        selected.ToolTipText = @"angepasster Name";
                        selected.ForeColor = Color.Red;
                    }
                }

                _currentTreeViewInContext = _treeData;
                var isFirstWord = true;
                foreach (var itemWord in words)
                {
                    var tmpword = itemWord.Trim();
                    if (string.IsNullOrEmpty(tmpword))
                    {
                        // The chain ends at the first empty field and ignores the fields after it.
                        // For example, "A;B;;C" builds only A→B and lists "A <- B".
                        break;
                    }

                    if (isFirstWord)
                    {
                        selName = tmpword;
                        isFirstWord = false;
                    }
                    else
                    {
                        selName = selName + " <- " + tmpword;
                        if (null != selected)
                        {
                            // An existing child with this key is followed instead of added again,
                            // which is how lines that share a prefix merge into one branch.
                            if (selected.Nodes.ContainsKey(tmpword))
                            {
                                //which did happen for Schlagwortbaum - duplicates
                                selected = selected.Nodes.Find(tmpword, true)[0];
                            }
                            else if (_importTreenodes.ContainsKey(tmpword))
                            {
                                _countNotUnique++;
                                var name = GetUniqueEntry(tmpword);
                                selected = selected.Nodes.Add(name, name);
                                selected.ToolTipText = @"angepasster Name";
                                selected.ForeColor = Color.Red;
                                _importTreenodes.Add(name, selected);
                            }
                            else
                            {
                                // A name not seen yet becomes a plain child and is recorded in
                                // _importTreenodes.
                                selected = selected.Nodes.Add(tmpword, tmpword);
                                _importTreenodes.Add(tmpword, selected);
                            }
                        }
                    }
                }
                // Lists the path, fields joined by " <- ", up to the first empty field.
                _lstBoxAllItems.Items.Add(selName);
            }
        }

        /// <summary>
        /// Beim Background Thread angemeldetes Methode welches zum Lesen der Datei
        /// aufgerufen wird. Erstmal Dateigröße bzw Anzahl Zeilen ermittelt dann
        /// wird die Datei gelesen und nach jeder ausgelesenen Zeile die Methode
        /// AddTreeElements() aufgerufen.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ThreadReadFileDoWork(object sender, DoWorkEventArgs e)
        {
            // Reads _readFilePath twice with _encoding. The first pass only counts lines, to set
            // the progress maximum. The second pass removes all double quotes from each line and
            // passes it to AddTreeElements. Both passes check for cancellation on every line. The
            // import dictionary and the counters are reset first. Errors are logged and shown in a
            // message box, and lines added before the error stay in the tree.
            using (LogManager.GetTracer(Logger))
            {
                if (CheckUserCancelation(sender, e))
                {
                    return;
                }
                _importTreenodes.Clear();
                _countLines = 0;
                _countNotUnique = 0;
                using (var progress = new DlgProgress(this))
                {
                    progress.ProgressCaption = @"Lese Datei";
                    progress.ProgressText = _readFilePath;
                    progress.AbbruchMethode = ThreadsAbbrechen;
                    progress.Refresh();
                    Logger.Info("Lese Datei: " + _readFilePath);

                    try
                    {
                        // FileShare.ReadWrite lets the file be opened even while another process
                        // has it open for writing.
                        using (
                            var fs = new FileStream(_readFilePath, FileMode.Open, FileAccess.Read,
                                FileShare.ReadWrite))
                        using (var sr = new StreamReader(fs, _encoding))
                        {
                            while (sr.ReadLine() != null)
                            {
                                if (CheckUserCancelation(sender, e))
                                {
                                    return;
                                }
                                _countLines++;
                            }
                        }
                        progress.Maximum = _countLines;
                        using (
                            var fs = new FileStream(_readFilePath, FileMode.Open, FileAccess.Read,
                                FileShare.ReadWrite))
                        using (var sr = new StreamReader(fs, _encoding))
                        {
                            string readLine;
                            while ((readLine = sr.ReadLine()) != null)
                            {
                                if (CheckUserCancelation(sender, e))
                                {
                                    return;
                                }

                                // All double quotes are dropped, not only the outer ones, so a
                                // separator inside quotes still splits the line. For example,
                                // "A";"B" becomes A;B.
                                readLine = readLine.Replace("\"", "");
                                // AddTreeElements posts the line to the UI thread and returns at
                                // once, so the progress bar can run ahead of the tree it builds.
                                AddTreeElements(readLine);
                                progress.PerformStep();
                            }
                        }
                        Logger.Info("Anzahl gelesener Zeilen: " + _countLines);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("Problem beim Lesen der Datei: " + _readFilePath + " : " + ex.Message);
                        // After the message the method ends normally, so e.Cancel stays false.
                        XMessageBox.Show("Eine Datei konnte nicht gelesen werden " + Environment.NewLine + "Dateiname:" +
                                         _readFilePath + Environment.NewLine + Environment.NewLine + ex.Message,
                            "Problem beim Datei Öffnen", MessageBoxButtons.OK,
                            MessageBoxIcon.Asterisk, false);
                    }
                }
            }
        }
        #endregion
    }
}
