/*
 * Keeps the texts for an update check under IDs, each with six language texts: a current-version
 * notice, newer-version and unsupported-version warnings, and an install prompt. The constructor
 * adds them in order through AddRow, which fills rowIDs and Rows at matching positions. GetRow
 * finds the ID's position and returns the Row there, or logs an error and returns null. Instance
 * returns the single table created by NestedDB on first use.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Translations
{
    public sealed class KolossusUpdaterTexts : DB
    {
        public List<string> rowIDs
        {
                get
                {
                    return _rowIDs;
                }
                set
                {
                    _rowIDs = value;
                }
        }

        /// <summary>
        /// Position-matched with _rowIDs. With the six rows added below, index 0 holds
        /// "kolossusSelfUpdater" and index 5 holds "quitAndInstall".
        /// </summary>
        public List<Row> Rows = new List<Row>();

        public List<string> _rowIDs = new List<string>();

        /// <summary>
        /// Only NestedDB calls this private constructor, so each row is registered once.
        /// </summary>
        KolossusUpdaterTexts() 
        {
            /*KolossusUpdaterTexts Rows*/
            AddRow(
                "kolossusSelfUpdater",
                "Kolossus Launcher Updater",
                "Actualisateur du Kolossus Launcher",
                "Actualizador del Kolossus Launcher",
                "Controllo versione del Kolossus Launcher",
                "Aktualizator Kolossus Launcher",
                "Atualizador do Kolossus Launcher"
            );
            // {cur} appears once in every language, and it is stored with its braces, so the text
            // GetRow returns still contains the literal token.
            AddRow(
                "kolossusUpdated",
                "You're using the latest version of the Kolossus Launcher ({cur}).",
                "Vous utilisez la dernière version du Kolossus Launcher ({cur}).",
                "Estás usando la última versión del Kolossus Launcher ({cur}).",
                "Stai utilizzando la versione più recente del Kolossus Launcher ({cur}).",
                "Używasz najnowszej wersji Kolossus Laucher ({cur}).",
                "Você está utilizando a última versão do Kolossus Launcher ({cur})."
            );
            AddRow(
                "kolossusObsolete",
                "There is a newer version of Kolossus.",
                "Une nouvelle version du Kolossus est disponible.",
                "Hay una nueva versión de Kolossus.",
                "C'è una nuova versione del Kolossus.",
                "Jest dostępna nowsza wersja Kolossusa.",
                "Há uma nova versão do Kolossus."
            );
            // "\n" splits the message into two lines in each language.
            AddRow(
                "kolossusUnsupported",
                "This version of Kolossus is no longer supported.\nTo keep using Kolossus, please update it.",
                "Cette version de Kolossus n'est plus supportée.\nPour continuer à utiliser le Kolossus, merci de le mettre à jour.",
                "Esta versión de Kolossus no tiene más soporte.\nPara seguir utilizando Kolossus, por favor actualízalo.",
                "Questa versione del Kolossus launcher non è più supportata.\nAggiorna il Kolossus Launcher per continuare a utilizzarlo, per favore.",
                "Ta wersja Kolossus'a nie jest już wspierana.\nAby móc dalej używać Kolossus'a, proszę zaktualizuj go.",
                "Esta versão do Kolossus não é mais suportada.\nPara continuar usando o Kolossus, por favor, baixe a versão mais nova da página oficial."
            );
            AddRow(
                "updateKolossus",
                "Kolossus is not updated. Please update it.",
                "Kolossus n'est pas à jour. Merci de le mettre à jour.",
                "Kolossus no está actualizado. Por favor, actualízalo.",
                "Il Kolossus launcher non è aggiornato. Per favore, aggiornalo.",
                "Kolossus nie jest zaktualizowany. Proszę, zaktualizuj go.",
                "O Kolossus não está atulizado. Por favor, atualize-o."
            );
            // Both lines of the prompt, joined by "\n", sit in one row, and {lat} is in the first
            // line of every language.
            AddRow(
                "quitAndInstall",
                "Installation ready ({lat}).\nQuit Kolossus and install?",
                "Installation prête ({lat}).\nQuitter le Kolossus et installer ?",
                "Instalación lista ({lat}).\n¿Cerrar Kolossus e instalar?",
                "Installazione pronta ({lat}).\nChiudere il Kolossus e installarla?",
                "Instalacja gotowa ({lat}).\nWyłączyć Kolossus'a i zainstalować?",
                "Instalação pronta ({lat}).\nFechar o Kolossus e instalar?"
            );
        }

        /// <summary>
        /// Returns the specified Row.
        /// </summary>
        /// <param name="in_RowString">The specified Row's ID</param>
        /// <returns>The matching Row.</returns>
        public Row GetRow(string in_RowString)
        {
            Row _row = null; //Initialize the row

            // A misspelt ID such as "kolossusUpdate", without the final d, fails this check and
            // logs an error rather than partly matching "kolossusUpdated", because Contains
            // compares whole strings.
            if (!rowIDs.Contains(in_RowString)) { //If there is no ID matching
                Debug.LogError("\"" + in_RowString + "\" is not a member of the \"KolossusUpdaterTexts\" IDs enumeration."); //Error
                return _row;
            }

            // For "kolossusObsolete", IndexOf returns 2, and Rows[2] is the Row created by the
            // third AddRow call in the constructor.
            _row = Rows[rowIDs.IndexOf(in_RowString)]; //Return the row matching the ID

            return _row;
        }

        /// <summary>
        /// Adds a row to lists
        /// </summary>
        /// <param name="ID">In_RowID</param>
        /// <param name="en">The English text</param>
        /// <param name="fr">The French text</param>
        /// <param name="es">The Spanish text</param>
        /// <param name="it">The Italian text</param>
        /// <param name="pl">The Polish text</param>
        /// <param name="pt">The Brazilian Portuguese text</param>
        void AddRow(string ID, string en, string fr, string es, string it, string pl, string pt)
        {
            // Each call grows both lists by one, so after the constructor both hold six entries.
            rowIDs.Add(ID);
            Rows.Add(new Row(
                ID,
                en,
                fr,
                es,
                it,
                pl,
                pt
            ));
        }

        // NESTED SINGLETON
        public static KolossusUpdaterTexts Instance 
        { 
            get
            {
                // The first read creates the table, and later reads return the same object, so
                // changes made through rowIDs or Rows are seen by every caller.
                return NestedDB.instance;
            }
        }

        private class NestedDB
        {
            internal static readonly KolossusUpdaterTexts instance = new KolossusUpdaterTexts();
        }
    }
}
