/*
 * Holds the labels for a server panel under string IDs, each with six language variants: the
 * server name, join captions, channel and member headings, and activity lines. The private
 * constructor registers each entry with AddRow, which appends the ID to rowIDs and a Row to Rows
 * in the same step, so their positions match. GetRow relies on that match to turn an ID into a
 * Row. An unknown ID produces an error log and null rather than an exception, and Instance hands
 * every caller the same table.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Translations
{
    public sealed class DiscordWidget : DB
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
        /// Rows[i] is the entry for rowIDs[i], so add to or remove from both lists together.
        /// </summary>
        public List<Row> Rows = new List<Row>();

        public List<string> _rowIDs = new List<string>();

        /// <summary>
        /// Private, so the only way to reach this table is Instance. AddRow arguments are
        /// positional and are passed to Row in the order English, French, Spanish, Italian, Polish,
        /// Brazilian Portuguese. Texts given in another order end up under the wrong language.
        /// </summary>
        DiscordWidget() 
        {
            /*DiscordWidget Rows*/
            AddRow(
                "serverName",
                "{name} server",
                "Serveur {name}",
                "Servidor {name}",
                "Server {name}",
                "Serwer {name}",
                "Servidor {name}"
            );
            AddRow(
                "join",
                "Join",
                "Rejoindre",
                "Unirse",
                "Unisciti",
                "Dołącz",
                "Juntar-se"
            );
            AddRow(
                "joinUs",
                "Join us on Discord!",
                "Rejoignez nous sur Discord!",
                "¡Únete a nuestro Discord!",
                "Unisciti a noi su Discord!",
                "Dołącz do nas na Discordzie!",
                "Junte-se a nós no Discord!"
            );
            AddRow(
                "voiceChannels",
                "VOICE CHANNELS",
                "SALONS AUDIOS",
                "CANALES DE VOZ",
                "CANALI VOCALI",
                "KANAŁY GŁOSOWE",
                "CANAIS DE VOZ"
            );
            AddRow(
                "membersOnline",
                "{num} MEMBERS ONLINE",
                "{num} MEMBRES EN LIGNE",
                "{num} MIEMBROS CONECTADOS",
                "{num} MEMBRI ONLINE",
                "{num} CZŁONKÓW ONLINE",
                "{num} MEMBROS ONLINE"
            );
            // Same wording as the "game_playing" row of DiscordRichPresence, but the token is
            // {name}, not {game}, so the two rows are not interchangeable when the token is filled
            // in.
            AddRow(
                "playing",
                "Playing {name}",
                "Joue à {name}",
                "Jugando a {name}",
                "Giocando a {name}",
                "Gra w {name}",
                "Jogando {name}"
            );
            AddRow(
                "listening",
                "Listening to {name}",
                "Écoute {name}",
                "Escuchando {name}",
                "Ascoltando {name}",
                "Słucha {name}",
                "Ouvindo {name}"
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

            if (!rowIDs.Contains(in_RowString)) { //If there is no ID matching
                Debug.LogError("\"" + in_RowString + "\" is not a member of the \"DiscordWidget\" IDs enumeration."); //Error
                return _row;
            }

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
            // The ID and its Row are appended in the same call, which keeps their indexes equal.
            // Nothing here checks whether the ID is already present.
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
        public static DiscordWidget Instance 
        { 
            get
            {
                // Reading NestedDB.instance triggers NestedDB's type initialization once, and the
                // runtime makes that initialization thread-safe, so concurrent first calls still
                // get one table.
                return NestedDB.instance;
            }
        }

        private class NestedDB
        {
            internal static readonly DiscordWidget instance = new DiscordWidget();
        }
    }

}
