/*
 * Serves a fixed table of short activity-status texts, each kept under a string ID with one text
 * for each of six languages, through one shared instance. The private constructor fills the
 * parallel lists rowIDs and Rows by calling AddRow once per entry. GetRow later finds an ID's
 * position in rowIDs and returns the Row at the same position in Rows. Instance returns the single
 * table created by the nested NestedDB holder, so all callers share the same lists.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Translations
{
    public sealed class DiscordRichPresence : DB 
    {
        /// <summary>
        /// Wraps _rowIDs. Assigning a new list here replaces the ID index that GetRow searches, so
        /// it must list IDs in the same order as Rows, or lookups return the wrong Row or throw.
        /// </summary>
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

        public List<Row> Rows = new List<Row>();

        public List<string> _rowIDs = new List<string>();

        /// <summary>
        /// Field initializers run before this body, so both lists already exist when AddRow is
        /// called. Texts such as {game}, {ver} and {perc} use the same braced token in every
        /// language and are stored with the braces as literal text.
        /// </summary>
        DiscordRichPresence() 
        {
            /*DiscordRichPresence Rows*/
            AddRow(
                "game_playing",
                "Playing {game}",
                "Joue à {game}",
                "Jugando a {game}",
                "Giocando a {game}",
                "Gra w {game}",
                "Jogando {game}"
            );
            AddRow(
                "game_downloading",
                "Downloading {game}",
                "Télécharge {game}",
                "Descargando {game}",
                "Download {game}",
                "Pobiera {game}",
                "Baixando {game}"
            );
            AddRow(
                "game_installing",
                "Installing {game}",
                "Installe {game}",
                "Instalando {game}",
                "Installando {game}",
                "Instaluje {game}",
                "Instalando {game}"
            );
            AddRow(
                "kolossus_updating",
                "Updating the Kolossus Launcher to {ver}",
                "Actualise le Kolossus Launcher à la version {ver}",
                "Actualizando el Kolossus Launcher a la versión {ver}",
                "Aggiornando il Kolossus Launcher alla versione {ver}",
                "Aktualizuje Kolossus Launcher do wersji {ver}",
                "Atualizando o Kolossus Launcher para {ver}"
            );
            AddRow(
                "state_percCompleted",
                "{perc} completed",
                "{perc} complété",
                "{perc} completado",
                "{perc} completato",
                "{perc} ukończone",
                "{perc} completo"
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

            // Contains and IndexOf compare whole strings, ordinal and case-sensitive, so
            // "Game_playing" is not found. A null ID is not found either, and its log message
            // shows an empty name.
            if (!rowIDs.Contains(in_RowString)) { //If there is no ID matching
                Debug.LogError("\"" + in_RowString + "\" is not a member of the \"DiscordRichPresence\" IDs enumeration."); //Error
                // Callers get null for an unknown ID and must check for it before using the Row.
                return _row;
            }

            // IndexOf returns the first match, so if an ID were added twice, only its first Row
            // could be reached.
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
        public static DiscordRichPresence Instance 
        { 
            get
            {
                return NestedDB.instance;
            }
        }

        private class NestedDB
        {
            internal static readonly DiscordRichPresence instance = new DiscordRichPresence();
        }
    }

}
