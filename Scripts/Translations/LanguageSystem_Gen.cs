/*
 * Holds fixed interface text in six languages as in-memory tables, with each entry keyed by a
 * string ID. Two singleton tables, Settings and UpdaterManagerTexts, fill parallel lists of IDs
 * and Row objects in their constructors. A caller gets a table's Instance and calls GetRow with an
 * ID. It then reads one language from the returned Row, either by two-letter code or by column
 * index. Failed lookups do not throw: they log through Unity's Debug.LogError and return null or a
 * fallback string, so callers must handle those results.
 */
using System;
using System.Collections.Generic;

namespace Translations
{
    /// <summary>
    /// Common contract for the tables: a list of row IDs plus a lookup from an ID to its Row. Both
    /// implementations below return null for an unknown ID rather than throwing.
    /// </summary>
    public interface DB
    {
        /// <summary>
        /// Each table keeps this list index-aligned with its own Rows list, and GetRow depends on
        /// that alignment. Assigning a new list through the setter without rebuilding Rows to match
        /// would make lookups return the wrong row.
        /// </summary>
        List<string> rowIDs { get; set; }
        Row GetRow(string in_RowString);
    }

    /// <summary>
    /// One translatable entry: an ID plus one string per language. Column order is en, fr, es, it,
    /// pl, pt, and both accessors below follow that order.
    /// </summary>
    public class Row
    {
        public string _ID;
        public string _en;
        public string _fr;
        public string _es;
        public string _it;
        public string _pl;
        public string _pt;
  
        /// <summary>
        /// Every argument is trimmed, so stored values never carry leading or trailing whitespace.
        /// For example, " Settings " is stored as "Settings". A null argument throws
        /// NullReferenceException from Trim, so every column must be given a string, even an empty
        /// one.
        /// </summary>
        public Row(string _ID, string _en, string _fr, string _es, string _it, string _pl, string _pt)
        {
            this._ID = _ID.Trim();
            this._en = _en.Trim();
            this._fr = _fr.Trim();
            this._es = _es.Trim();
            this._it = _it.Trim();
            this._pl = _pl.Trim();
            this._pt = _pt.Trim();
        }

        public string GetID() => _ID;
        
        /// <summary>
        /// The comparison is exact and case-sensitive: "fr" matches but "FR" or "fr-FR" fall
        /// through to the unknown-language branch. A null colID is not equal to "", so it also logs
        /// the mismatch and returns "UNKNOWN LANGUAGE". Only the empty string gives "NO LANGUAGE".
        /// </summary>
        public string GetStringData(string colID)
        {
            if (colID == "en")
                return _en;
            if (colID == "fr")
                return _fr;
            if (colID == "es")
                return _es;
            if (colID == "it")
                return _it;
            if (colID == "pl")
                return _pl;
            if (colID == "pt")
                return _pt;
          
            // The fallback strings are returned instead of null, so a bad language setting shows
            // up as visible placeholder text in the UI rather than as an exception.
            if (colID == "")
            {
                UnityEngine.Debug.LogError("The language variable is empty.");
                return "NO LANGUAGE";
            }
            UnityEngine.Debug.LogError("The language variable doesn't match any accepted language");
            return "UNKNOWN LANGUAGE";
        }

        /// <summary>
        /// Index-based access to the same six columns. Index 0 is en and index 5 is pt, which is
        /// why the range check message uses Length - 1.
        /// </summary>
        public string GetStringDataByIndex(int index)
        {
            switch (index)
            {
                case 0: return _en;
                case 1: return _fr;
                case 2: return _es;
                case 3: return _it;
                case 4: return _pl;
                case 5: return _pt;
                // With Length fixed at 6 the message reads "[0-5]". Any other index, such as -1 or
                // 6, logs it and returns "UNKNOWN LANGUAGE" instead of throwing.
                default: UnityEngine.Debug.LogError($"The language index is out of range. [0-{(Length - 1)}]"); return "UNKNOWN LANGUAGE";
            }
        }
        /// <summary>
        /// Lets callers write row[2] instead of calling GetStringDataByIndex(2); both return the es
        /// column.
        /// </summary>
        public string this[int i] => GetStringDataByIndex(i);
        /// <summary>
        /// Hard-coded to match the six cases in GetStringDataByIndex. Adding a language means
        /// changing the fields, the constructor, both accessors and this count together.
        /// </summary>
        public int Length => 6; 
        /// <summary>
        /// Prints the ID and all six columns in column order, for use in logs and debugging.
        /// </summary>
        public override string ToString() => "{ID : " + _ID + "} {en : " + _en + "} {fr : " + _fr + "} {es : " + _es + "} {it : " + _it + "} {pl : " + _pl + "} {pt : " + _pt + "} ";
    }


    /// <summary>
    /// Singleton table of settings-screen text. Only the nested holder can call the constructor,
    /// because the constructor has no access modifier and is therefore private.
    /// </summary>
    public sealed class Settings : DB
    {
		/// <summary>
		/// Rows[i] belongs to rowIDs[i]. Both lists are public and mutable, so any outside edit
		/// must add to or remove from both at the same position.
		/// </summary>
		public List<Row> Rows = new List<Row>();
		public List<string> _rowIDs = new List<string>();
		public List<string> rowIDs 
		{
			get { return _rowIDs; }
			set { _rowIDs = value; }
		}
	
		/// <summary>
		/// The only method here that adds rows. It appends to both lists in one step, which keeps
		/// their indexes aligned.
		/// </summary>
		private void AddRow(string ID, string en, string fr, string es, string it, string pl, string pt)
		{
			rowIDs.Add(ID);
			Rows.Add(new Row(ID, en, fr, es, it, pl, pt));
		}
				
		/// <summary>
		/// Entries are added in a fixed order when the singleton is built. Placeholders such as
		/// {min} are stored literally, and nothing in this file replaces them. The
		/// "autoRefresh_singular" row exists so that a single minute can use its own wording.
		/// </summary>
		Settings()
		{
			AddRow("settings", "Settings", "Paramètres", "Opciones", "Impostazioni", "Ustawienia", "Opções");
			AddRow("discordRPC", "Data shared on Discord", "Données partagées sur Discord", "Datos compartidos en Discord", "Dati condivisi su Discord", "Dane udostępniane na Discordzie", "Dados compartilhados no Discord");
			AddRow("discord_running", "Discord: running", "Discord: en cours d'execution", "Discord: ejecutándose", "Discord: in esecuzione", "Discord: uruchomiony", "Discord: em execução");
			AddRow("discord_notRunning", "Discord: not running", "Discord: n'est pas en cours d'execution", "Discord: no se está ejecutando", "Discord: non è in esecuzione", "Discord: wyłączony", "Discord: Não está em execução");
			AddRow("discordRPC_enabled", "Share Rich Presence data", "Partager données de Rich Presence", "Compartir datos de Rich Presence", "Condividi i dati Presenza Ricca", "Udostępniaj dane Rich Presence", "Compartilhar dados de Presença Rica");
			AddRow("discordRPC_down", "Game being downloaded", "Jeu en cours de téléchargement", "Juego que se descarga", "Gioco in fase di download", "Gra w trakcie pobierania", "Jogo sendo baixado");
			AddRow("discordRPC_downInfo", "Additional download details", "Détails du téléchargement", "Detalles de la descarga", "Info addizionali del download", "Szczegóły pobierania", "Detalhes adicionais de download");
			AddRow("discordRPC_upd", "Launcher being updated", "Launcher en cours de mise à jour", "Actualizaciones del Launcher", "Launcher in fase di aggiornamento", "Launcher w trakcie aktualizacji", "Launcher sendo atualizado");
			AddRow("discordRPC_updInfo", "Update details", "Détails de la mise à jour", "Detalles de las actualizaciones", "Dettagli dell'aggiornamento", "Szczegóły aktualizacji", "Detalhes da atualização");
			AddRow("discordRPC_playing", "Game being played", "Jeu en cours d'execution", "Juego que se ejecuta", "Gioco in esecuzione", "W trakcie gry", "Jogo sendo jogado");
			AddRow("discordRPC_playTime", "Game playing time", "Temps de la session de jeu", "Tiempo de juego", "Tempo della sessione di gioco", "Czas trwania aktualnej sesji gry", "Tempo de jogo");
			AddRow("languageSelection", "LANGUAGE SELECTION", "SELECTION DE LA LANGUE", "SELECCIÓN DE IDIOMA", "SELEZIONA LA LINGUA", "WYBÓR JĘZYKA", "SELEÇÃO DE IDIOMA");
			AddRow("closeAfterPlay", "Close Kolossus on game start", "Fermer le Kolossus au lançement du jeu.", "Cerrar Kolossus mientras juego", "Chiudi il Kolossus all'avvio del gioco", "Zamknij Kolossus'a po włączeniu gry", "Fechar o Kolossus ao abrir jogo");
			AddRow("autoRefresh", "Auto-Refresh", "Rafraîchissement auto.", "Refrescar autom.", "Ricarica autom.", "Auto-Odświeżanie", "Atualizar Automaticamente");
			AddRow("autoRefresh_Never", "Never", "Jamais", "Nunca", "Mai", "Nigdy", "Nunca");
			AddRow("autoRefresh_singular", "Every minute", "Chaque minute", "Cada minuto", "Ogni minuto", "Co minutę", "Cada minuto");
			AddRow("autoRefresh_Time", "Every {min} minute", "Chaque {min} minute", "Cada {min} minutos", "Ogni {min} minuti", "Co {min} minut", "A cada {min} minutos");
			AddRow("quality", "Quality", "Qualité", "Calidad", "Qualità", "Jakość", "Qualidade");
			AddRow("quality_0", "Low", "Moyenne", "Baja", "Bassa", "Niska", "Baixo");
			AddRow("quality_1", "Medium", "Normale", "Media", "Media", "Średnia", "Médio");
			AddRow("quality_2", "High", "Elevée", "Alta", "Alta", "Wysoka", "Alto");
			AddRow("about", "About the Kolossus Launcher", "A propos du Kolossus Launcher", "Acerca del Kolossus Launcher", "Riguardo il Kolossus Launcher", "O Kolossus Launcher", "Sobre o Kolossus Launcher");
			AddRow("discord_off", "Evdevo's Code Lyoko Fangames - Official server", "Fangames Code Lyoko d'Evdevo - Serveur officiel", "Evdevo's Code Lyoko FanGames - Servidor Oficial", "Evdevo's Code Lyoko Fangames - Server ufficiale", "Evdevo's Code Lyoko Fangames - Oficjalny serwer", "Evdevo's Code Lyoko FanGames - Servidor Oficial");
			AddRow("discord_help", "IFSCL: Help - Fan server", "IFSCL: Help - Serveur de fans", "IFSCL: Help - Servidor fan", "IFSCL: Help - Fan server", "IFSCL: Help - Serwer fanowski", "IFSCL: Help - Servidor de Fãs");
		}

		/// <summary>
		/// Finds the row for an ID with two linear scans, Contains then IndexOf. An unknown or null
		/// ID logs an error naming this table and returns null, so callers must check for null
		/// before reading a column. If an ID were added twice, IndexOf would return the first
		/// match, and the later row could never be reached.
		/// </summary>
		public Row GetRow(string in_RowString)
		{
			Row finalValue = null;

			if (!rowIDs.Contains(in_RowString))
				UnityEngine.Debug.LogError($"\"{in_RowString}\" is not a member of the \"Settings\" IDs enumeration.");
			else finalValue = Rows[rowIDs.IndexOf(in_RowString)];

			return finalValue;
		}

		/// <summary>
		/// Holder type for the singleton. Its static field is set by the runtime's type
		/// initializer, which runs once per application domain. Every read of Instance therefore
		/// returns the same object, and the table is built only once.
		/// </summary>
		class NestedDB {
			internal static readonly Settings instance = new Settings();
		}
	
		/// <summary>
		/// Entry point for callers. Each call returns the same instance held by NestedDB rather
		/// than creating a new table.
		/// </summary>
		public static Settings Instance { get { return NestedDB.instance;} }
	}
	
	
	
	/// <summary>
	/// Singleton table of texts for the update and install flow, built the same way as Settings,
	/// with its own separate ID and Row lists.
	/// </summary>
	public sealed class UpdaterManagerTexts : DB
    {
		/// <summary>
		/// Index-aligned with _rowIDs exactly as in Settings. Entry i here is the row for the ID at
		/// position i.
		/// </summary>
		public List<Row> Rows = new List<Row>();
		public List<string> _rowIDs = new List<string>();
		public List<string> rowIDs 
		{
			get { return _rowIDs; }
			set { _rowIDs = value; }
		}
	
		/// <summary>
		/// Appends the ID and its Row together so that GetRow's IndexOf lookup keeps landing on the
		/// matching row.
		/// </summary>
		private void AddRow(string ID, string en, string fr, string es, string it, string pl, string pt)
		{
			rowIDs.Add(ID);
			Rows.Add(new Row(ID, en, fr, es, it, pl, pt));
		}
				
		/// <summary>
		/// Several entries contain \n, so they display on two lines. Entries such as
		/// "obsoleteCurLat" and "installing" keep the {cur} and {lat} tokens unfilled. Not every
		/// language keeps the same tokens: in "beta", only the en and es columns contain {cur} and
		/// {lat}, so code that fills them has to handle their absence.
		/// </summary>
		UpdaterManagerTexts()
		{
			AddRow("noConnexion", "Impossible to establish a connection to the Internet", "Impossible d'établir une connexion à internet", "Imposible establecer conexión con Internet", "Impossibile stabilire alcuna connessione a Internet", "Nie można nawiązać połączenia z internetem", "Impossível estabelecer conexão com a Internet");
			AddRow("connecting", "Retrieving data", "Obtention des données", "Obteniendo datos", "Recupero dati", "Pobieranie danych", "Obtendo dados");
			AddRow("unavailableAll", "This game is not available at the moment", "Ce jeu n'est pas disponible pour le moment", "Este juego no está disponible en estos momentos", "Questo gioco non è al momento disponibile", "Ta gra nie jest w tym momencie dostępna", "Este jogo não está disponível momento.");
			AddRow("unavailable", "This game is not available for your computer at the moment", "Ce jeu n'est pas disponible pour votre ordinateur pour le moment", "Este juego no está disponible para tu ordenador en estos momentos", "Questo gioco non è al momento disponibile per il tuo computer", "Ta gra nie jest w tym momencie dostępna dla twojego komputera", "Este jogo não está disponível para o seu computador no momento.");
			AddRow("unavPerms", "This game is not available through this channel because you don't have enough permissions to download this version of the game", "Jeu indisponible sur ce canal. Vous nous ne possédez pas les permissions requises pour télécharger cette version du jeu.", "Este juego no está disponible en este canal porque no tienes suficientes permisos para descargar esta versión del juego", "Il gioco non è disponibile attraverso questo canale poiché non possiedi abbastanza permessi per scaricare questa versione", "Ta gra nie jest dostępna w tym kanale, ponieważ nie posiadasz wystarczających uprawnień, aby pobrać tę wersję gry", "Este jogo não está disponível neste canal porque você não possi permissões necessárias para baixar esta versão do jogo.");
			AddRow("uninstalled", "This game isn't installed in your computer\nDo you wish to install it?", "Ce jeu n'est pas installé sur votre ordinateur\nSouhaitez vous l'installer ?", "Este juego no está instalado en tu ordenador\n¿Quieres instalarlo ahora?", "Questo gioco non è installato nel tuo computer\nDesideri installarlo?", "Ta gra nie jest zainstalowana na twoim komputerze\nCzy chcesz ją zainstalować?", "Este jogo não está instalado no seu computador.\nVocê deseja instalá-lo?");
			AddRow("updated", "Your game is updated to the latest version\nInstalled version:", "Votre jeu est à jour.\nVersion installée :", "Tu juego está actualizado a la última versión\nVersión actual:", "Il tuo gioco è aggiornato all'ultima versione\nVersione attuale:", "Twoja gra jest zaktualizowana do najnowszej wersji\nBieżąca wersja:", "Seu jogo está atulizado na última versão\nVersão atual:");
			AddRow("obsolete", "You're not running the latest version", "Vous n'utilisez pas la dernière version", "No estás usando la última versión", "Non stai eseguendo l'ultima versione", "Nie masz najnowszej wersji", "Você não está rodando a última versão");
			AddRow("obsoleteCurLat", "Current: {cur} → Latest: {lat}", "Actuelle : {cur} → Dernière : {lat}" , "Actual: {cur} → Última: {lat}", "Versione attuale: {cur} → Versione più recente: {lat}", "Bieżąca: {cur} → Najnowsza: {lat}", "Atual: {cur} → Última: {lat}");
			AddRow("obsoletePatchAv", "patch available", "patch disponible", "parche disponible", "patch disponibile", "dostępna łatka", "patch disponível");
			AddRow("obsoletePatch", "patch", "patch", "parche", "patch", "łatka", "patch");			
			AddRow("downloading", "Downloading version", "Téléchargement version", "Descargando versión", "Download della versione - in corso", "Pobieranie wersji", "Baixando versão");
			AddRow("installing", "Installation in progress ({lat}). This may take several minutes.","Installation en cours ({lat}). Cela peut prendre quelques minutes.", "Instalación en curso {lat}. Esto puede tardar varios minutos.", "Installazione in corso ({lat}). Questo processo potrebbe durare alcuni minuti.", "Instalacja w toku ({lat}). Może to zająć kilka minut.", "Instalação em andamento ({lat}). Isso pode demorar vários minutos.");
			AddRow("installed", "Installation finished", "Installation terminée", "Instalación finalizada", "Installazione terminata con successo", "Instalacja zakończona", "Instação concluída");
			AddRow("beta", "Your version ({cur}) is newer than the latest available ({lat}).", "Vous utilisez une version non publiée du jeu", "Tu versión ({cur}) es más nueva que la última disponible ({lat}).", "Stai attualmente giocando a una versione non pubblicata del gioco", "Używasz nieopublikowanej wersji gry", "Você está usando uma versão não publicada do jogo");
			AddRow("error", "An error has occurred during the download", "Une erreur s'est produite pendant le téléchargement", "Ha ocurrido un error durante la descarga", "Si è verificato un errore durante la fase di download", "Podczas pobierania wystąpił błąd", "Um erro ocorreu durante o download");
			AddRow("deprecated", "Please update Kolossus", "Merci de mettre à jour Kolossus", "Por favor actualiza Kolossus", "Per favore, aggiorna il Kolossus", "Proszę zaktualizować Kolossusa", "Por favor, atualize o Kolossus");
			AddRow("refresh", "REFRESH", "ACTUALISER", "REFRESCAR", "RICARICA", "ODŚWIEŻ", "ATUALIZAR");
			AddRow("play", "PLAY", "JOUER", "JUGAR", "GIOCA", "GRAJ", "JOGAR");
			AddRow("install", "INSTALL", "INSTALLER", "INSTALAR", "INSTALLA", "INSTALUJ", "INSTALAR");
			AddRow("uninstall", "UNINSTALL", "DÉSINSTALLER", "DESINSTALAR", "DISINSTALLA", "ODINSTALUJ", "DESINSTALAR");
			AddRow("update", "UPDATE", "METTRE À JOUR", "ACTUALIZAR", "AGGIORNA", "ZAKTUALIZUJ", "ATUALIZAR");
			AddRow("repair", "REINSTALL", "RÉINSTALLER", "REINSTALAR", "REINSTALLA", "REINSTALUJ", "REINSTALAR");
			AddRow("dlErrIncomplete", "Download incomplete", "Téléchargement incomplet", "Descarga incompleta", "Download incompleto", "Pobieranie niekompletne", "Download incompleto");
			AddRow("instErrNoFile", "Installation: Cannot find the downloaded build", "Installation: Impossible de trouver la build téléchargée", "Instalación: No se puede encontrar el juego descargado", "Installazione: Non è possibile trovare la versione scaricata", "Instalacja: Nie można znaleźć pobranego buildu", "Instalação: Não é possível encontrar versão transferida");
			AddRow("instErrInvalidFile", "Installation: The downloaded build is invalid", "Installation: La build téléchargée est invalide", "Instalación: El juego descargado no es válido", "Installazione: La build scaricata non è valida", "Instalacja: Pobrany build jest niepoprawny", "Instalação: A versão transferida é inválida");
			AddRow("instErrCantDeleteOld", "Installation: Cannot remove an older installation", "Installation: Impossible d'enlever une ancienne installation", "Instalación: No se puede eliminar una instalación anterior", "Installazione: Non è possibile rimuovere un'installazione anteriore", "Instalacja: Nie można usunąć starej instalacji", "Instalação: Não foi possível remover uma instalação antiga");
			AddRow("instErrCantRename", "Installation: Cannot move the current installation to temporary storage", "Installation: Impossible de déplacer l'installation en cours vers un lieu de stockage temporaire", "Instalación: No se puede mover la instalación actual a almacenamiento temporal", "Installazione: Non è possibile spostare l'installazione attuale su una memoria temporanea", "Instalacja: Nie można przenieść aktualnej instalacji do tymczasowej lokalizacji", "Instalação: Não foi possível mover a instalação atual para o armazenamento temporário");
		}

		/// <summary>
		/// Same lookup as Settings.GetRow, except the logged message names this table. It returns
		/// null on an unknown or null ID, and it returns the first row when an ID occurs more than
		/// once.
		/// </summary>
		public Row GetRow(string in_RowString)
		{
			Row finalValue = null;

			if (!rowIDs.Contains(in_RowString))
				UnityEngine.Debug.LogError($"\"{in_RowString}\" is not a member of the \"UpdaterManagerTexts\" IDs enumeration.");
			else finalValue = Rows[rowIDs.IndexOf(in_RowString)];

			return finalValue;
		}

		/// <summary>
		/// Holder for this table's singleton; its static field is set once by the type initializer
		/// and is separate from the Settings holder.
		/// </summary>
		class NestedDB {
			internal static readonly UpdaterManagerTexts instance = new UpdaterManagerTexts();
		}
	
		/// <summary>
		/// Returns the single shared UpdaterManagerTexts instance. Its rows are built on first use
		/// of the holder and never rebuilt.
		/// </summary>
		public static UpdaterManagerTexts Instance { get { return NestedDB.instance;} }
	}
}
