/*
 * Stores the shared interface texts, each under a string ID with six language variants. These
 * cover the window title, button captions, link labels, folder and version-channel labels, error
 * messages and two long game descriptions. The private constructor fills rowIDs and Rows in step
 * through AddRow. GetRow maps an ID to its position in rowIDs and returns the Row at that
 * position, and Instance returns the one table built by the nested holder. Any edit must keep the
 * two lists the same length and order, because GetRow reads Rows at the index found in rowIDs.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Translations
{
    public sealed class Generic : DB 
    {
        /// <summary>
        /// The public setter lets outside code swap the ID list. A replacement that is shorter,
        /// longer or reordered relative to Rows makes GetRow return mismatched entries or throw
        /// ArgumentOutOfRangeException.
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

        /// <summary>
        /// Filled here by AddRow, and each position matches the same position in _rowIDs.
        /// </summary>
        public List<Row> Rows = new List<Row>();

        /// <summary>
        /// Backing list for rowIDs. It is public as well, so the field and the property expose the
        /// same list object.
        /// </summary>
        public List<string> _rowIDs = new List<string>();

        /// <summary>
        /// Runs once, inside NestedDB's type initialization, after the field initializers have
        /// created both lists. An exception thrown here would surface as
        /// TypeInitializationException on the first read of Instance.
        /// </summary>
        Generic() 
        {
            /*Generic Rows*/
            AddRow(
                "title", 
                "KOLOSSUS LAUNCHER", 
                "KOLOSSUS LAUNCHER", 
                "KOLOSSUS LAUNCHER", 
                "KOLOSSUS LAUNCHER",
                "KOLOSSUS LAUNCHER",
                "KOLOSSUS LAUNCHER"
            );
            // The names in this row are kept as written, and only the role words change between
            // languages.
            AddRow(
                "credits", 
                "Code: MelbeLio - Design: Beltator", 
                "Code: MelbeLio - Design: Beltator", 
                "Código: MelbeLio - Diseño: Beltator",
                "Codice: MelbeLio - Design: Beltator",
                "Kod: MelbeLio - Design: Beltator",
                "Código: MelbeLio - Design: Beltator"
            );
            AddRow(
                "quit", 
                "Close", 
                "Fermer", 
                "Cerrar",
                 "Chiudi",
                 "Zamknij",
                "Fechar"
            );
            AddRow(
                "accept",
                "Accept",
                "Accepter",
                "Aceptar",
                "Accetta",
                "Akceptuj",
                "Aceitar"
            );
            // Rows such as "ok" and "title" repeat one string six times because AddRow has no
            // shorter form, so the Row carries identical text for every language.
            AddRow(
                "ok",
                "OK",
                "OK",
                "OK",
                "OK",
                "OK",
                "OK"
            );
            AddRow(
                "continue",
                "Continue",
                "Continuer",
                "Continuar",
                "Continua",
                "Kontynuuj",
                "Continuar"
            );
            AddRow(
                "tryAgain",
                "Try again",
                "Recommencer",
                "Volver a intentar",
                "Riprova",
                "Spróbuj ponownie",
                "Tentar novamente"
            );
            AddRow(
                "cancel",
                "Cancel",
                "Annuler",
                "Cancelar",
                "Annulla",
                "Anuluj",
                "Cancelar"
            );
            AddRow(
                "yes",
                "Yes",
                "Oui",
                "Sí",
                "Sì",
                "Tak",
                "Sim"
            );
            AddRow(
                "no",
                "No",
                "Non",
                "No",
                "No",
                "Nie",
                "Não"
            );
            AddRow(
                "back",
                "Back",
                "Retour",
                "Atrás",
                "Indietro",
                "Wróć",
                "Voltar"
            );
            // Link labels from here down are upper case in every language, and several of them
            // keep one spelling in all six.
            AddRow(
                "changelog",
                "CHANGELOG",
                "CHANGELOG",
                "CHANGELOG",
                "CHANGELOG",
                "CHANGELOG",
                "CHANGELOG"
            );
            // Like "trailer" further down, "website" is an upper-case link caption in all six
            // languages, matching the other link rows.
            AddRow(
                "website",
                "WEBSITE",
                "SITE WEB",
                "PÁGINA WEB",
                "PAGINA WEB",
                "STRONA INTERNETOWA",
                "PÁGINA DA WEB"
            );
            AddRow(
                "discord",
                "DISCORD",
                "DISCORD",
                "DISCORD",
                "DISCORD",
                "DISCORD",
                "DISCORD"
            );
            AddRow("youtube",
                "YOUTUBE",
                "YOUTUBE",
                "YOUTUBE",
                "YOUTUBE",
                "YOUTUBE",
                "YOUTUBE"
            );
            // Only the Spanish variant differs here, and the "FR" suffix stays the same in every
            // language.
            AddRow(
                "forum",
                "FORUM FR",
                "FORUM FR",
                "FORO FR",
                "FORUM FR",
                "FORUM FR",
                "FORUM FR"
            );
            AddRow(
                "facebook",
                "FACEBOOK",
                "FACEBOOK",
                "FACEBOOK",
                "FACEBOOK",
                "FACEBOOK",
                "FACEBOOK"
            );
            AddRow(
                "reddit",
                "REDDIT",
                "REDDIT",
                "REDDIT",
                "REDDIT",
                "REDDIT",
                "REDDIT"
            );
            AddRow(
                "trailer",
                "LATEST TRAILER",
                "DERNIER TRAILER",
                "ÚLTIMO TRÁILER",
                "TRAILER PIÙ RECENTE",
                "NAJNOWSZY TRAILER",
                "ÚLTIMO TRAILER"
            );
            AddRow(
                "installationFolder", 
                "INSTALLATION FOLDER", 
                "DOSSIER D'INSTALLATION", 
                "CARPETA DE INSTALACIÓN",
                "CARTELLA DI INSTALLAZIONE",
                "FOLDER INSTALACYJNY",
                "LOCAL DE INSTALAÇÃO"
            );
            AddRow(
                "pluginsFolder", 
                "PLUGINS FOLDER", 
                "DOSSIER DES PLUGINS", 
                "CARPETA DE PLUGINS",
                "CARTELLA DEI PLUGINS",
                "FOLDER WTYCZEK",
                "LOCAL DE PLUGINS"
            );
            AddRow(
                "language", 
                "LANGUAGE", 
                "LANGUE", 
                "IDIOMA",
                "LINGUA",
                "JĘZYK",
                "IDIOMA"
            );
            AddRow(
                "options", 
                "OPTIONS", 
                "OPTIONS", 
                "OPCIONES",
                "OPZIONI",
                "OPCJE",
                "OPÇÕES"
            );
            // These three rows name version types. A misspelt ID passed to GetRow only logs an
            // error and yields null, so renaming an ID here needs the same change wherever that ID
            // is looked up.
            AddRow(
                "publicChannel", 
                "PUBLIC VERSION", 
                "VERSION PUBLIQUE", 
                "VERSIÓN PÚBLICA",
                "VERSIONE PUBBLICA",
                "WERSJA PUBLICZNA",
                "VERSÃO PÚBLICA"
            );
            AddRow(
                "debugChannel", 
                "DEBUG VERSION", 
                "VERSION DEBUG", 
                "VERSIÓN DEBUG",
                "VERSIONE DI DEBUG",
                "WERSJA DEBUG",
                "VERSÃO DEBUG"
            );
            AddRow(
                "earlyChannel", 
                "EARLY VERSION", 
                "VERSION EARLY", 
                "VERSIÓN EARLY",
                "VERSIONE ANTICIPATA",
                "WERSJA EARLY",
                "VERSÃO ANTECIPADA"
            );
            // The Italian variant puts a verb before {key}, so the token is not always at the
            // start. The token itself must be spelled the same in all six texts.
            AddRow(
                "changeChannel",
                "{key} TO SWITCH VERSION TYPE",
                "{key} POUR CHANGER DE TYPE DE VERSION",
                "{key} PARA CAMBIAR EL TIPO DE VERSIÓN",
                "PREMI {key} PER SCAMBIARE IL TIPO DI VERSIONE",
                "{key} ABY ZMIENIĆ TYP WERSJI",
                "{key} PARA TROCAR DE VERSÃO"
            );
            // This row and the next two are plain sentences with no braced tokens, so their texts
            // need no substitution.
            AddRow(
                "noGameConnectedError",
                "This build of the Kolossus Launcher is not connected to any game.",
                "Cette build du Kolossus Launcher n'est liée à aucun jeu.",
                "Este ejecutable del Kolossus Launcher no está conectado a ningún juego.",
                "Questa build del Kolossus Launcher non è collegata ad alcun gioco.",
                "Ten build Kolossus Launchera nie jest podłączony do żadnej gry.",
                "Esta versão do Kolossus Launcher não está conectada à nenhum jogo."
            );
            AddRow(
                "managerInterruptedUnknownError",
                "An unknown error has caused the Kolossus Launcher to be interrupted.",
                "Un erreur inconnue à provoquer l'interruption du Kolossus Launcher",
                "Un error desconocido ha provocado que se interrumpa el Kolossus Launcher.",
                "Un errore sconosciuto ha causato l'interruzione del Kolossus Launcher.",
                "Nieznany błąd przerwał działanie Kolossus Launchera.",
                "Um erro desconhecido fez o Kolossus Launcher ser interrompido."
            );
            AddRow(
                "fatalErrorContactDev",
                "Please contact the developer.",
                "Merci de contacter le développeur.",
                "Por favor, contacta con el desarrollador.",
                "Per favore, contatta lo sviluppatore.",
                "Proszę, skontaktuj się z deweloperem.",
                "Por favor, contate o desenvolvedor."
            );
            AddRow(
                "IFSCL_uninst_descr",
                "IFSCL (Simulated Fictional Interfaces of Code Lyoko), created by Beltator, is, at its core, a complete simulator of the interface of the supercomputer that appears in the series. \nAfter 10 years of development, it became a full story-driven game in 3D reproducing the entire 'real' world of the series.<size=25%>\n\n</size>Playable and under active development. (Changelog)",
                "L'IFSCL (Interfaces Fictionnelles Simulées de Code Lyoko), créé par Beltator, est à la base un simulateur complet de l'interface du supercalculateur qui apparaît dans la série.\nAprès 10 ans de développement, c'est également devenu un jeu d'aventure narratif en 3D qui se déroule dans le monde \"réel'' de la série.<size=25%>\n\n</size>Jouable et en cours de développement. (Changelog)",
                "La IFSCL (Interfaces Ficticias Simuladas de Código Lyoko), creado por Beltator, es básicamente un simulador completo de la interfaz del superordenador que aparece en la serie.\nDespués de 10 años de desarrollo, se ha convertido también en un juego de aventura narrativa en 3D recreando el mundo \"real\" de la serie.<size=25%>\n\n</size>Jugable y en desarrollo activo. (Changelog)",
                "IFSCL (Interfaccia Finzionale Simulata di Code Lyoko), è un gioco creato da Beltator e si presenta come un simulatore completo dell'interfaccia del supercomputer che appare nella serie animata.\nDopo 10 anni di sviluppo, è diventato un gioco che affronta una storia completa in 3D, riproducendo il mondo reale del cartone animato.<size=25%>\n\n</size>Giocabile e in continuo sviluppo. (Changelog)",
                
                "IFSCL (Symulowany Fikcyjny Interfejs Kod Lyoko), stworzony przez Beltator'ego, jest, w swojej istocie, kompletnym symulatorem interfejsu superkomputera występującego w serialu.\nPo 10 latach rozwoju, stał się pełnoprawną fabularną\u00A0grą 3D, reprodukującą cały 'rzeczywisty' świat z serialu.<size=25%>\n\n</size>Grywalna i w trakcie aktywnego rozwoju. (Changelog)",
                "IFSCL (Interfaces Simuladas Fictícias de Code Lyoko), criado por Beltator, é, no fundo, um simulador completo da interface do supercomputador que aparece na série.\nApós 10 anos em desenvolvimento, acabou por se tornar um jogo de história em 3D que reproduz todo o mundo 'real' da série.<size=25%>\n\n</size>Jogável e em constante desenvolvimento. (Changelog)"
            );
            // Uses the same layout as the description above, and in both rows the trailing
            // "(Changelog)" stays untranslated in all six texts.
            AddRow(
                "LyokoConquerors_uninst_descr",
                "Multiplayer game taking place between the season 3 & 4 of the series and puts you into William shoes, under the control of Xana.\nYour goal is to fight against replikas of himself, in a multiplayer strategy game where you also control Xana monsters.<size=25%>\n\n</size>Under development, not yet available. (Changelog)",
                "Jeu multijoueur se déroulant entre les saisons 3 et 4 de la série et vous mettant dans la peau de William, sous le contrôle de Xana.\nVotre objectif est de lutter contre des répliques de lui-même, dans un jeu de stratégie multijoueur où vous contrôlez également des monstres Xana.<size=25%>\n\n</size>En cours de développement, pas encore disponible. (Changelog)",
                "Juego multijugador que ocurre entre las temporadas 3 y 4 de la serie y te pone en la piel de William, bajo el control de XANA.\nTu objetivo es luchar contra réplicas de sí mismo, en un juego de estrategia multijugador donde también controlas a los monstruos de XANA.<size=25%>\n\n</size>En desarrollo, aún no disponible. (Changelog)",
                "Gioco multiplayer che si ambienta fra le stagioni 3 & 4 della serie, in cui sei portato a controllare William, sotto il controllo di Xana.\nIl tuo obiettivo è quello di combattere le copie di sè, in un gioco multiplayer strategico in cui controlli anche i mostri di Xana.<size=25%>\n\n</size>In sviluppo, non ancora disponibile. (Changelog)",
                "Wieloosobowa gra, której akcja dzieje się między 3 i 4 sezonem serialu i, w której wcielasz się w Williama, pod kontrolą Xany.\nTwoim celem jest walka z replikami samego siebie, w wieloosobwej grze strategicznej, w której kontrolujesz również potwory Xany.<size=25%>\n\n</size>W trakcie tworzenia, jeszcze niedostępna. (Changelog)",
                "Jogo multijogador situado entre as temporadas 3 & 4 da série e te coloca no lugar do William, sob controle da Xana.\nSeu objetivo é lutar contra réplikas de si mesmo, em um jogo de estratégia multijogador onde você controla monstros da Xana.<size=25%>\n\n</size>Em desenvolvimento, ainda indisponível. (Changelog)"
            );
        }

        /// <summary>
        /// Returns the specified Row.
        /// </summary>
        /// <param name="in_RowString">The specified Row's ID</param>
        /// <returns>The matching Row.</returns>
        public Row GetRow(string in_RowString)
        {
            // An unknown ID does not throw: GetRow logs through Unity's Debug.LogError and returns
            // this null.
            Row _row = null; //Initialize the row

            // The lookup is done as two linear scans, Contains then IndexOf. With the 32 IDs
            // registered by the constructor this is cheap, but a caller that runs every frame
            // repeats both scans each time.
            if (!rowIDs.Contains(in_RowString)) { //If there is no ID matching
                // The message quotes the ID and names this table, which shows which translation
                // table was asked for a missing ID.
                Debug.LogError("\"" + in_RowString + "\" is not a member of the \"Generic\" IDs enumeration."); //Error
                return _row;
            }

            // Example: "cancel" is the eighth ID registered, so IndexOf gives 7, and Rows[7] is
            // the Row built from "Cancel", "Annuler" and the other four texts.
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
            // The ID goes in first, then the Row, so the index of each new ID equals the index of
            // its Row. A duplicate ID would be added without complaint but would be shadowed by
            // the first one in GetRow.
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
        public static Generic Instance 
        { 
            get
            {
                // No lock is needed: the runtime initializes NestedDB once, and does so
                // thread-safely, the first time its field is required.
                return NestedDB.instance;
            }
        }

        /// <summary>
        /// The nested class only holds the instance. Because Generic's constructor is private, this
        /// is the one place a Generic is created.
        /// </summary>
        private class NestedDB
        {
            /// <summary>
            /// static readonly stops the field from being reassigned, so Instance always returns
            /// the object made here. The lists inside it stay mutable through their public members.
            /// </summary>
            internal static readonly Generic instance = new Generic();
        }
    }

}
