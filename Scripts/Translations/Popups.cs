/*
 * Holds a fixed table of pop-up and tooltip texts in six languages, looked up by a string key. The
 * private constructor calls AddRow once per message, and each AddRow call appends the key to
 * rowIDs and a new Row to Rows together, so a key's position in one list is its Row's position in
 * the other. GetRow checks the key against rowIDs, logs an error and returns null when it is
 * absent, and otherwise reads Rows at the key's index. Instance returns the one object held in a
 * nested class's static field, so callers share a single table and cannot build another, because
 * the constructor is private.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Translations{
	/// <summary>
	/// This class is a fixed table of pop-up texts looked up by string ID. It is filled once in the
	/// constructor and has no way to remove a row afterwards.
	/// </summary>
	public sealed class Popups : DB{
		/// <summary>
		/// Because this setter is public, a caller can swap the ID list without touching Rows. The
		/// index lookup in GetRow then points at the wrong rows or runs past the end of Rows.
		/// </summary>
		public List<string> rowIDs
		{
			// The getter hands back the backing list object itself, so the Contains and IndexOf
			// calls in GetRow and the Add call in AddRow all act on whatever list _rowIDs holds at
			// that moment.
			get{
				return _rowIDs;
			}
			// Assigning null here makes the next GetRow call throw a NullReferenceException at
			// Contains. Assigning a list of a different length from Rows makes IndexOf positions
			// point at unrelated rows or past the end of Rows.
			set{
				// Only the reference is stored, so later changes the caller makes to its own list
				// show up in lookups here, and the reverse is also true.
				_rowIDs = value;
			}
		}
		/// <summary>
		/// Rows is public and mutable, so it can be changed from outside this class. Rows and
		/// rowIDs must stay the same length and in the same order for GetRow to return the right
		/// entry.
		/// </summary>
		public List<Row> Rows = new List<Row>();
		/// <summary>
		/// The backing list is public as well, so callers can also reach it directly and bypass the
		/// property.
		/// </summary>
		public List<string> _rowIDs = new List<string>();

		//Add the rows
		private Popups(){
			// Each ID is the key that callers pass to GetRow, so renaming one here without
			// renaming it at every call site makes that lookup log an error and return null.
			AddRow("cancelDownload",
				"All downloaded data will be lost." +
				"\nHowever, you will keep the latest version you had installed." +
				"\nCancel anyways?",
				"Toutes les données téléchargées vont être perdues." +
				"\nCependant, vous conserverez la dernière version installée." +
				"\nAnnuler quand même ?",
				"Todos los datos descargados se perderán." +
				"\nSin embargo, mantendrás la última versión que hubieras instalado." +
				"\n¿Cancelar de todos modos?",

				"Tutti i dati scaricati andranno persi." +
				"\nTuttavia verrà mantenuta comunque l'ultima versione installata." +
				"\nAnnullare ugualmente?",

				"Wszystkie pobrane dane zostaną\u00A0utracone." +
				"\nZachowana zostanie najnowsza wersja, która była zainstalowana." +
				"\nCzy anulować mimo to?",

				"Todos os dados baixados serão perdidos." +
				"\nNo entanto, você irá manter a última versão que você instalou." +
				"\nCancelar de qualquer forma?");
			
			// Like cancelDownload, this row is a cancel confirmation. Here the Italian and
			// Portuguese texts open with an extra sentence, and the Italian joins its first three
			// pieces with spaces rather than \n. Because of this, the number of lines is not the
			// same in every language.
			AddRow("cancelInstall",
				"All downloaded data will be lost." +
				"\nThe previously installed version should be restored, but data might not be retrievable." +
				"\nCancel anyways?",
				"Toute les données téléchargées vont être perdues." +
				"\nL'installation précédente devrait être restaurée, cependant des données peuvent être perdues." +
				"\nAnnuler quand même ?",
				"Todos los datos descargados se perderán." +
				"\nLa versión anterior debería restaurarse, pero los datos pueden no recuperarse." +
				"\nCancelar de todos modos?",

				"Questo annullerà l'installazione. Tutti i dati scaricati andranno persi." +
				" La versione installata in precedenza dovrebbe essere ripristinata," +
				" ma i dati potrebbero non essere recuperabili." +
				"\nAnnullare comunque?",

				"Wszystkie pobrane dane zostaną\u00A0utracone." +
				"\nPoprzednio zainstalowana wersja powinna zostać przywrócona, ale dane mogą\u00A0nie być możliwe do odzyskania." +
				"\nCzy anulować mimo to?",

				"Isso irá cancelar a instalação. Todos os dados baixados serão perdidos." +
				"\nA versão previamente instalada deverá ser restaurada, mas os dados podem não ser recuperáveis." +
				"\nCancelar de qualquer forma?");
			
			// Each translation embeds two \n breaks, which split the statement, the requirement
			// and the request onto separate lines. There are no placeholders, so the stored text
			// can be shown as it is.
			AddRow("installFinish",
				"The game is still open." +
				"\nThe installation process needs you to close the game firstly.\nTo continue, please close the game.",
				"Le jeu est toujours ouvert." +
				"\nL'installation nécessite que vous fermiez le jeu avant tout.\nPour continuer, merci de fermer le jeu.",
				"El juego aún está abierto." +
				"\nEl proceso de instalación necesita que lo cierres primero.\nPara continuar, por favor cierra el juego.",

				"Il gioco è ancora aperto." +
				"\nIl processo di installazione richiede innanzitutto la chiusura del gioco.\nPer continuare, chiudi il gioco.",

				"Gra jest nadal uruchomiona." +
				"\nProces instalacji wymaga, aby gra została najpierw wyłączona.\nAby kontynuować, proszę wyłącz grę.",

				"O jogo ainda está aberto." +
				"\nO processo de instalação precisa que você primeiramente feche o jogo.\nPara continuar, por favor, feche o jogo.");
			
			// This row mirrors installFinish phrase for phrase and keeps the same two \n breaks in
			// every language. Only the action named changes, so edits to one row usually need the
			// matching edit in the other.
			AddRow("uninstallFinish",
				"The game is still open." +
				"\nThe uninstallation needs you to close the game firstly.\nTo continue, please close the game.",
				"Le jeu est toujours ouvert." +
				"\nLa désinstallation nécessite que vous fermiez le jeu avant tout.\nPour continuer, merci de fermer le jeu.",
				"El juego aún está abierto." +
				"\nLa desisnstalación necesita que lo cierres primero.\nPara continuar, por favor cierra el juego.",

				"Il gioco è ancora aperto." +
				"\nLa disinstallazione richiede innanzitutto la chiusura del gioco.\nPer continuare, chiudi il gioco.",

				"Gra jest nadal uruchomiona." +
				"\nProces dezinstalacji wymaga, aby gra została najpierw wyłączona.\nAby kontynuować, proszę wyłącz grę.",

				"O jogo ainda está aberto." +
				"\nA desinstalação precisa que você primeiramente feche o jogo.\nPara continuar, por favor, feche o jogo.");
			
			// This row is a single status line ending in three periods, with no \n in any
			// language. It is one of the few rows short enough to sit on one line everywhere.
			AddRow("waitingCloseGame",
				"Waiting for the game to close completely...",
				"Jeu en cours de fermeture...",
				"Dando tiempo al juego a terminar de cerrarse...",

				"In attesa che il gioco di chiuda completamente...",

				"Oczekiwanie na całkowite zamknięcie gry...",

				"Esperando o jogo fechar completamente...");
			
			// Short labels such as this one are already upper-case in every language; the code
			// does no case conversion, so each translation must be written in the case it should
			// appear in.
			AddRow("quitQuestion",
				"CLOSE?",
				"FERMER ?",
				"¿CERRAR?",
				
				"CHIUDERE?",
				
				"ZAMKNĄĆ?",
				
				"FECHAR?");
			
			// Every slot has three \n-separated lines. The program's name is written into the text
			// itself, in an inflected form in Polish, rather than through a placeholder. Renaming
			// the program therefore means editing all six strings of this row and of the rows that
			// follow.
			AddRow("quitDownloadingMSG",
				"A download is in progress." +
				"\nIf you close now, all downloaded data will be lost." +
				"\nAre you sure you want to close Kolossus?",
				"Un téléchargement est en cours." +
				"\nSi vous fermez maintenant, les données téléchargées seront perdues." +
				"\nÊtes vous sûr de vouloir fermer le Kolossus ?",
				"Hay una descarga en curso." +
				"\nSi cierras ahora, todos los datos descargados se perderán." +
				"\n¿Estás seguro de querer cerrar Kolossus?",

				"È in corso un download." +
				"\nSe chiudessi ora il launcher, tutti i dati scaricati andranno persi..." +
				"\nSei sicuro di voler chiudere il Kolossus launcher?",

				"Trwa pobieranie plików." +
				"\nJeśli zamkniesz teraz program, wszystkie pobrane dane zostaną utracone." +
				"\nCzy na pewno chcesz zamknąć Kolossusa?",

				"Um download está em andamento." +
				"\nSe você fechar agora, todos os dados baixados serão perdidos." +
				"\nVocê tem certeza que deseja fechar o Kolossus?");
			
			// Each language has four \n-separated lines here, one more than the download variant
			// above, because this row adds the sentence about restoring the previous version.
			AddRow("quitInstallingMSG",
				"An installation is in progress." +
				"\nIf you close now, game's files may be corrupted." +
				"\nKolossus will try to restore the previous version if available." +
				"\nAre you sure you want to close Kolossus?",
				"Une installation est en cours." +
				"\nSi vous fermez maintenant, les fichiers pourraient être corrompus." +
				"\nLe Kolossus essaiera de restaurer la version précédente si il y en a une." +
				"\nÊtes vous sûr de vouloir fermer le Kolossus ?",
				"Hay una instalación en curso." +
				"\nSi cierras ahora, los datos del juego pueden corromperse." +
				"\nKolossus tratará de abortar y deshacer la instalación." +
				"\n¿Estás seguro de querer cerrar Kolossus?",

				"C'è un'installazione in corso." +
				"\nSe chiudessi adesso, i file di gioco potrebbero corrompersi." +
				"\nIl Kolossus cercherà di ripristinare una versione precedente se disponibile." +
				"\nSei sicuro di voler chiudere il Kolossus?",

				"Trwa instalacja." +
				"\nJeśli zamkniesz teraz program, pliki gry mogą zostać uszkodzone." +
				"\nKolossus spróbuje przywrócić poprzednią wersję, jeśli jest dalej dostępna." +
				"\nCzy na pewno chcesz zamknąć Kolossusa?",

				"Uma instalação está em andamento." +
				"\nSe você fechar agora, os dados do jogo podem se corromper." +
				"\nO Kolossus tentará restaurar a versão anterior, se disponível." +
				"\nVocê tem certeza que deseja fechar o Kolossus?");
			
			// Two slots may hold identical text, as es and pt do here. AddRow takes each slot as
			// its own argument, so changing one leaves the other untouched.
			AddRow("uninstall",
				"UNINSTALL",
				"DÉSINSTALLER",
				"DESINSTALAR",
				
				"DISINSTALLA",
				
				"ODINSTALUJ",

				"DESINSTALAR");
			
			// This row is a single question with no \n and no placeholders in every slot.
			AddRow("uninstallCheck",
				"Are you sure you want to uninstall this game data files?",
				"Êtes-vous sûr de vouloir désinstaller ces fichiers de jeu ?",
				"¿Estás seguro de querer desinstalar los datos de este juego?",
				
				"Sei sicuro di voler disinstallare i file di dati del gioco?",
				
				"Czy na pewno chcesz odinstalować pliki danych tej gry?",

				"Você tem certeza que deseja desinstalar os dados deste jogo?");
			
			// The contact handle and the chat channel are written literally into each translation.
			// Several translations also add a note on which language to write in, and the Spanish
			// one names a second channel. Because the slots are not word-for-word copies, a change
			// to the contact details has to be made in each of the six strings separately.
			AddRow("downloadIncomplete",
				"The download couldn't be finished correctly." +
				"\nPlease keep the Kolossus Launcher open and contact MelbeLio on the #kolossus_launcher channel in the linked Discord server." +
				"\nThank you.",
				"Le téléchargement n'a pas pu être terminé correctement." +
				"\nVeuillez laisser le Kolossus Launcher ouvert et contactez MelbeLio" +
				" sur le salon #kolossus_launcher (en anglais si c'est possible) sur le serveur Discord en lien." +
				"\nMerci",
				"La descarga no pudo terminar correctamente." +
				"\nPor favor, mantén el Kolossus Launcher abierto y ponte en contacto con MelbeLio" +
				" en el canal #kolossus_launcher (en inglés) u #only_es (en español) en el servidor de Discord vinculado." +
				"\nGracias.",

				"Il download non ha potuto completarsi con successo." +
				"\nPer favore, non chiudere il Kolossus Launcher e contatta MelbeLio sul canale #kolossus_launcher (in inglese) del server di Discord." +
				"\nGrazie.",

				"Pobieranie zakończyło się niepowodzeniem." +
				"\nProszę pozostawić otwarty Kolossus Launcher i skontaktować się z MelbeLio na kanale #kolossus_launcher (po angielsku) na załączonym serwerze Discord." +
				"\nDzięki.",

				"O download não pôde ser finalizado corretamente." +
				"\nPor favor, mantenha o Kolossus Launcher aberto e entre em contato com MelbeLio no canal #kolossus_launcher (em inglês) no servidor Discord anexado." +
				"\nObrigado.");
			
			// This is a short heading with no placeholders. The next four rows carry the detailed
			// messages and contain the {needed}, {free}, {sub} and {disk} tokens that this one
			// lacks.
			AddRow("notEnoughSpace",
				"Not enough space",
				"Pas assez de place",
				"No hay suficiente espacio",
				
				"Non c'è abbastanza spazio",

				"Brak wolnego miejsca",
				
				"Não há espaço suficiente");
			
			// {needed} and {free} are placeholders left in the text, not C# format items, so
			// string.Format would not fill them. Whatever shows this message has to replace them
			// by name in every language, and a translation that misspells a token will show it
			// raw.
			AddRow("notEnoughSpaceDownload",
				"There isn't enough space as to download the game." +
				"\nYou need {needed} MB to download the game and, later, you will need more to install it, but your disk has only {free} MB left.",
				"Il n'y a pas assez d'espace pour télécharger le jeu." +
				"\nVous avez besoin de {needed} MB de libre et, plus tard, vous aurez besoin d'encore plus pour l'installation," +
				" mais votre disque n'a que {free} MB restant.",
				"No hay espacio suficiente para descargar el juego." +
				"\nNecesitas {needed} MB para descargar el juego y, después, necesitarás más para instalarlo, pero tu disco sólo tiene {free} MB libres.",

				"Non c'è abbastanza spazio per scaricare il gioco." +
				"\nHai bisogno di {needed} MB per scaricare il gioco e, successivamente, ne avrai bisogno di altri per installarlo," +
				" ma il tuo disco ha solamente {free} MB residui.",

				"Nie masz wystarczającej ilości miejsca, aby pobrać grę." +
				"\nPotrzebujesz {needed} MB, aby pobrać samą grę, później, będziesz potrzebował więcej do instalacji," +
				" a na twoim dysku zostało tylko {free} MB wolnego miejsca.",

				"Não há espaço suficiente para transferir o jogo." +
				"\nVocê precisa de {needed} MB para transferir o jogo e, depois, você precisará de ainda mais para instalar," +
				" mas seu disco possui apenas {free} MB restantes.");
			
			// Each translation keeps the English token spelling, so one by-name replacement serves
			// all six slots. For example, replacing {needed} with 512 and {free} with 300 turns
			// "You need {needed} MB to install the game, but your disk has only {free} MB left."
			// into "You need 512 MB to install the game, but your disk has only 300 MB left."
			AddRow("notEnoughSpaceInstall",
				"There isn't enough space as to install the game." +
				"\nYou need {needed} MB to install the game, but your disk has only {free} MB left.",
				"Il n'y a pas assez d'espace pour installer le jeu." +
				"\nVous avez besoin de {needed} MB de libre," +
				" mais votre disque n'a que {free} MB restant.",
				"No hay espacio suficiente para instalar el juego." +
				"\nNecesitas {needed} MB para instalar el juego, pero tu disco sólo tiene {free} MB libres.",

				"Non c'è abbastanza spazio per installare il gioco." +
				"\nHai bisogno di {needed} MB per installare il gioco," +
				" ma il tuo disco ha solamente {free} MB residui.",

				"Nie masz wystarczającej ilości miejsca, aby zainstalować grę." +
				"\nPotrzebujesz {needed} MB, aby zainstalować grę," +
				" a na twoim dysku zostało tylko {free} MB wolnego miejsca.",

				"Não há espaço suficiente para instalar o jogo." +
				"\nVocê precisa de {needed} MB para instalar o jogo," +
				" mas seu disco possui apenas {free} MB restantes.");
			
			// In all six slots of this row, and of the two rows above it, {needed} appears before
			// {free} and each token appears exactly once. The French sentence is reworded, but it
			// still keeps that order.
			AddRow("notEnoughSpaceLauncher",
				"There isn't enough free space as to update the Kolossus Launcher." +
				"\nYou need {needed} MB to update it, but your disk has only {free} MB left.",
				"Il n'y a pas assez d'espace libre pour mettre à jour le Kolossus Launcher." +
				"\n{needed} MB sont nécessaires pour la mise à jour, votre disque dur n'a que {free} MB de libre.",
				"No hay espacio suficiente para actualizar el Kolossus Launcher." +
				"\nNecesitas {needed} MB para actualizarlo, pero tu disco sólo tiene {free} MB libres.",

				"Non c'è abbastanza spazio per aggiornare il Kolossus Launcher." +
				"\nHai bisogno di {needed} MB per aggiornarlo," +
				" ma il tuo disco ha solamente {free} MB residui.",

				"Nie masz wystarczającej ilości miejsca, aby zaktualizować Kolossus Launcher'a." +
				"\nPotrzebujesz {needed} MB, aby go zaktualizować," +
				" a na twoim dysku zostało tylko {free} MB wolnego miejsca.",

				"Não há espaço suficiente para atualização o Kolossus Launcher." +
				"\nVocê precisa de {needed} MB para atualizá-lo," +
				" mas seu disco possui apenas {free} MB restantes.");
			
			// {sub} and {disk} are named placeholders for the caller to replace, just like
			// {needed} and {free} in the rows above.
			AddRow("notEnoughSpaceFree",
				"Please free at least {sub} MB on your disk {disk} to continue.",
				"Libérez au moins {sub} MB sur votre disque dur {disk} pour continuer.",
				"Por favor libera al menos {sub} MB de tu disco {disk} para continuar.",
				
				"Per favore, libera almeno {sub} MB sul tuo disco {disk} per continuare.",
				
				"Proszę zwolnić przynajmniej {sub} MB na twoim dysku {disk}, aby kontynuować.",
				
				"Por favor, libere pelo menos {sub} MB em seu disco {disk} para continuar.");
			
			// The Italian slot is one literal with \n written inside it instead of a chain of +
			// joined pieces. Joining literals with + only concatenates them, so both forms give
			// strings of the same shape.
			AddRow("stateNoConnexion_popup",
				"The Kolossus Launcher can't stablish a connection to the Internet." +
				"\nThis can be either due to your computer not being connected or your firewall preventing the connexion." +
				"\nYou may retry later, after checking both possible causes.",
				"Le Kolossus Launcher ne peut pas établir de connexion internet." +
				"\nCela peut être dû au fait que votre ordinateur n'est pas connecté ou que votre pare-feu empêche la connexion." +
				"\nVous pourrez réessayer plus tard, après avoir vérifié ces deux possibles causes.",
				"El Kolossus Launcher no puede conectarse a Internet." +
				"\nEsto puede ser porque tu ordenador no tenga conexión o porque tu firewall esté impidiendo la conexión." +
				"\nPuedes probar de nuevo más tarde, tras comprobar ambas posibles causas.",

				"Il Kolossus Launcher non riesce a stabilire una connessione a Internet.\nCiò potrebbe essere determinato dal fatto che il tuo computer non sia connesso o che il tuo firewall impedisca la connessione.\nPuoi riprovare più tardi dopo aver controllato entrambe le possibili cause.",

				"Kolossus Launcher nie może nawiązać połączenia z internetem." +
				"\nMoże być to spowodowane rozłączeniem twojego komputera z siecią lub blokadą przez firewall." +
				"\nProszę spróbować ponownie, po sprawdzeniu powyższych przyczyn.",
				
				"O Kolossus Launcher não pôde estabelecer uma conexão com a Internet." +
				"\nIsso pode ser por que seu computador não está conectado ou seu firewall está impedindo a conexão." +
				"\nVocê pode tentar mais tarde, após chacar ambas as possíveis causas.");
			
			// The Italian slot puts its \n inside the first literal, while the others start the
			// next literal with it; the resulting layout is the same. Channel names are written
			// into every slot, and the Spanish slot lists an extra one, so any channel change has
			// to be made in each string.
			AddRow("stateBeta_popup",
				"This is awckward... you shouldn't really be here." +
				"\nIf you don't know how you ended up with a version of the game newer than the latest published version," +
				" feel free to let us know in the #kolossus_launcher channel in the linked Discord server and we'll check what has been the problem.",
				"C'est étrange... Vous ne devriez pas être dans cette situation." +
				"\nSi vous ne savez pas comment vous vous êtes retrouvés avec une version du jeu plus récente que la dernière version publiée," +
				" merci de nous contacter sur le channel #kolossus_launcher du serveur Discord, et nous verrons ça ensemble d'où viens le problème.",
				"Esto es raro... en realidad no deberías estar aquí." +
				"\nSi no sabes cómo has acabado teniendo una versión del juego más nueva que la más reciente publicada," +
				" no dudes en hacérnoslo saber en el canal #kolossus_launcher (en inglés) u #only_es (en español) del servidor de Discord vinculado, y miraremos cuál ha sido el problema.",

				"È imbarazzante...non dovresti essere qui.\nSe non sai come sei riuscito a ottenere una nuova versione del gioco rispetto a quella precedentemente rilasciata," +
				" avvisaci tranquillamente nel canale #kolossus_launcher (in inglese) nel server di Discord e provvederemo a verificare quale problema sia accaduto.",

				"To trochę niezręczne... nie powinno cię tutaj w ogóle być." +
				"\nJeżeli nie wiesz, jakim cudem posiadasz nowszą wersję\u00A0gry, niż ostatnia opublikowana wersja," +
				" nie krępuj się i powiadom nas na kanale #kolossus_launcher na załączonym serwerze Discorda, a my sprawdzimy co jest nie tak.",
				
				"Isso é estranho ... você realmente não deveria estar aqui." +
				"\nSe você não sabe como acabou com uma versão do jogo mais recente do que a última versão publicada," +
				" sinta-se à vontade para nos informar no canal #kolossus_launcher no servidor Discord vinculado e verificaremos qual é o problema.");
			
			// Here each literal ends with \n rather than starting with one. The last literal has
			// no \n, so every language gets four lines and no trailing newline. Moving a \n to the
			// other side of a + would merge or split lines.
			AddRow("pluginsFolder_tooltip",
				"LyokoAPI allows you to use Plugins with some Code Lyoko fangames.\n" +
				"LyokoAPI receives data from the games and sends it to your Plugins.\n" +
				"This integration still in development allows a growing list of verified plugins to work with Evdevo's Code Lyoko fangames.\n" +
				"Join LyokoAPI on their Discord server to find the available plugins and get more information.",
				"LyokoAPI vous permet d'utiliser des plugins avec les fangames Code Lyoko.\n" +
				"LyokoAPI reçoit les données de ces jeux et les envoie à vos plugins.\n" +
				"Il existe une liste croissante de plugins vérifiés fonctionnant avec ces fangames.\n" +
				"Rejoignez LyokoAPI sur leur serveur Discord pour trouver les plugins disponibles et obtenir plus d’informations.",
				"LyokoAPI permite usar Plugins con algunos juegos fan de Código Lyoko.\n" +
				"LyokoAPI recibe datos de los juegos y la envía a tus Plugins.\n" +
				"Esta integración aún en desarrollo permite que una creciente lista de Plugins verificados funcionen con los juegos fan de Código Lyoko de Evdevo.\n" +
				"Únete a LyokoAPI en su servidor de Discord para descubrir la lista de plugins disponibles y obtener más información.",

				"LyokoAPI ti permette di utilizzare i plugins su alcuni giochi fan-game di Code Lyoko.\n" +
				"LyokoAPI riceve dati dai giochi e li invia ai tuoi plugins.\n" +
				"È presente una lista di plugins verificati in continuo aumento che funzionano sui giochi fan-game di Code Lyoko di Evdevo.\n" +
				"Unisciti a LyokoAPI sul loro server Discord per ricercare plugins disponibili e ottenere maggiori informazioni.",

				"LyokoAPI pozwala na używanie Wtyczek z niektórymi fanowskimi grami Code Lyoko.\n" +
				"LyokoAPI odbiera dane z gier i przesyła je do twoich Wtyczek.\n" +
				"Ciągle rośnie lista zweryfikowanych wtyczek, które działają z grami Evdevo w uniwersum Code Lyoko.\n" +
				"Dołącz do LyokoAPI na ich serwerze Discord, aby znaleźć dostępne wtyczki i dowiedzieć się\u00A0więcej.",

				"LyokoAPI te permite usar Plugins com alguns fangames de Code Lyoko.\n" +
				"LyokoAPI recebe dados dos jogos e os envia aos seus Plugins.\n" +
				"Essa integração em desenvolvimento permite que uma crescente lista de plugins verificados funcionem com os fangames de Code Lyoko do Evdevo.\n" +
				"Junte-se ao LyokoAPI no servidor de Discord deles para encontrar plugins disponíveis e obter mais informações.");
			
			// This row is one of three tooltip variants whose IDs share the pluginsFolder_tooltip
			// prefix. GetRow matches whole IDs only, so the shared prefix groups nothing and each
			// variant has to be requested by its full key.
			AddRow("pluginsFolder_tooltip_unavGame",
				"This game does not integrate LyokoAPI as of now, so you cannot use this feature at the moment.",
				"Ce jeu n'intègre pas LyokoAPI, cette fonction n'est pas utilisable pour l'instant.",
				"Este juego no integra LyokoAPI por ahora, así que de momento no puedes usar esta característica.",
				
				"Questo gioco non contempla LyokoAPI al momento, quindi per adesso non puoi utilizzare questa funzione.",
				
				"Ta gra nie integruje się jeszcze z LyokoAPI, więc nie możesz użyć w tym momencie tej opcji.",
				
				"Este game não é integrado ao LyokoAPI por hora, então você não pode usar este recurso no momento.");
			
			// The French slot splits its two sentences with \n, while the other five keep both
			// sentences on a single line.
			AddRow("pluginsFolder_tooltip_MacOS",
				"LyokoAPI plugins are not yet available on MacOS due to software limitations. Sorry for the inconvenience.",
				"Les plugins de la LyokoAPI ne sont pas disponibles pour l'instant pour MacOS dû à des limites techniques.\nMerci de votre compréhension.",
				"Los plugins de LyokoAPI aún no están disponibles para MacOS debido a limitaciones de software. Disculpa las molestias.",
				
				"I plugins LyokoAPI non sono disponibili su MacOS a causa delle limitazioni del software. Ci dispiace per l'inconveniente.",

				"Pluginy LyokoAPI nie są jeszcze dostępne na MacOS z powodu ograniczeń oprogramowania. Przepraszamy za niedogodności.",

				"Os plugins de LyokoAPI ainda não estão disponíveis no MacOS devido às limitações de software. Desculpe pela inconveniência.");
			
			// This is a button-length label with no line breaks or placeholders.
			AddRow("pluginsFolder_discord",
				"Join LyokoAPI on Discord",
				"Rejoignez LyokoAPI sur Discord",
				"Únete a LyokoAPI en Discord",
				
				"Unisciti a LyokoAPI su Discord",
				
				"Dołącz do LyokoAPI na Discordzie",
				
				"Junte-se ao LyokoAPI no Discord");
			
			// This is a short heading. The dataSecurity_ rows below hold the longer texts under
			// the same prefix, and each of them still needs its full ID for lookup.
			AddRow("dataSecurity",
				"Anonymous data",
				"Données anonymes",
				"Datos anónimos",
				
				"Dati anonimi",
				
				"Anonimowe dane",
				
				"Dados anônimos");
			
			// The <u> tags are rich-text markup for Unity's text rendering. They only take effect
			// if the displaying component has rich text enabled; otherwise the tags appear
			// literally.
			AddRow("dataSecurity_Disclaimer",
				"We collect some anonymous data about the usage of the Launcher through Unity Analytics." +
				"\nThis includes general statistical information such as the number of sessions you create or useful information such as the details of the crashes you encounter so" +
				" that we can fix them. No other specifical information about how you use the Launcher is collected." +
				"\nHowever, you can always opt-out from this information sharing or request a copy of the data Unity Analytics keeps about you, but keep in mind that" +
				" you <u>cannot opt-in again</u> afterwards.",
				"Nous collectons des données anonymes sur l'utilisation du Launcher via Unity Analytics." +
				"\nCela inclut des informations statistiques générales telles que le nombre de sessions, ou le détail des incidents que vous rencontrez afin que nous" +
				" puissions les résoudre. Aucune autre information spécifique sur la manière dont vous utilisez le Launcher n'est collectée." +
				"\nToutefois, vous pouvez toujours vous désabonner de ce partage d'informations ou demander une copie des données que Unity Analytics conserve à votre" +
				" sujet, mais gardez à l'esprit que vous <u>ne pouvez plus vous ré-inscrire ultérieurement</u>.",
				"Recolectamos algunos datos anónimos sobre el uso del Launcher a través de Unity Analytics." +
				"\nEsto incluye información estadística general como el número de sesiones que crees o información de utilidad como los detalles de los fallos que te" +
				" ocurran de modo que podamos arreglarlos. Ningún otro tipo de información específica sobre tu uso del Launcher se recolecta." +
				"\nSin embargo, siempre puedes solicitar salir de la recolección de datos o solicitar una copia de los datos que Unity Analytics tiene sobre tí, pero" +
				" ten en cuenta que <u>no se puede volver a la recolección de datos</u> una vez se ha salido.",
				
				"Noi raccogliamo alcuni dati anonimi riguardo l'utilizzo del Launcher attraverso Unity Analytics." +
				"\nQuesti ultimi includono informazioni statistiche generali come il numero delle sessioni create ma anche informazioni più importanti come i dettagli dei" +
				" crash avvenuti affinchè noi possiamo risolverli. Non verrà prelevato nessun altro tipo di informazione specifica." +
				"\nTuttavia, puoi sempre rinunciare a questa condivisione di informazioni o richiedere una copia dei dati Unity Analytics che ti riguardano, ma tieni in" +
				" mente che <u>non sarà possibile riattivare quest'impostazione</u> in seguito.",
				
				"Zbieramy pewne anonimowe dane dotyczące użycia Launchera za pomocą Unity Analytics." +
				"\nZbierane dane dotyczą ogólnych informacji statystycznych, takich jak ilość utworzonych sesji lub przydatnych informacji, takich jak szczegóły napotkanych crashy, przydatne w procesie naprawiania błędów. Żadne inne szczegółowe dane dotyczące użycia Launchera nie są\u00A0zbierane." +
				"\nMasz jednak zawsze możliwość zrezygnowania z udostępniania tych danych lub zarządać kopii wszystkich danych, które zebrało Unity Analytics, pamiętaj jednak, że <u>nie będziesz miał możliwości ponownego włączenia tej opcji</u> po rezygnacji.",
				
				"Nós coletamos alguns dados anônimos sobre o uso do Launcher através do Unity Analytics." +
				"\nIsso inclui informações de estatísticas gerais como número de sessões que você cria ou informações úteis como detalhes de crashes que você encontrar para que possamos corrigí-los. Nenhuma outra informação específica sobre como você usa o Layncher é coletada." +
				"\nNo entanto, você sempre pode optar por não compartilhar essa informação ou requisitar uma copia dos dados que a Unity Analytics mantem sobre você, mas tenha em mente que você <u>não pode mudar sua decisão depois</u>.");
			
			// Each slot is a single line with no markup and no placeholders. It states that the
			// opt-out is final, which matches the underlined warning in the disclaimer row above
			// it.
			AddRow("dataSecurity_OptedOut",
				"You have already opted out from the anonymous data collection. This action cannot be undone, so there's not much to do here.",
				"Vous avez déjà choisi de ne pas participer à la collecte de données anonyme. Cette action ne peut pas être annulée, il n’y a donc rien à faire ici.",
				"Ya has optado por salirte del programa de recolección de datos anónimos. Esta acción no se puede deshacer, así que no hay mucho más que puedas hacer aquí.",
				
				"Hai già rinunciato al raccoglimento dei dati anonimi. Quest'azione non può essere annullata, dunque non c'è molto da fare qui.",
				
				"Już zrezygnowałeś z anonimowego udostępniania danych. Nie można tej decyzji cofnąć, więc nie ma tu nic do roboty.",
				
				"Você já optou pela coleta de dados anônimos. Essa opção não pode ser desfeita, então não há muito o que fazer aqui.");
			
			// Only the Italian slot ends in a full stop. Punctuation lives in each stored string,
			// and nothing here adds or strips it.
			AddRow("dataSecurity_Manage",
				"Check my options",
				"Vérifier mes options",
				"Comprobar mis opciones",
				
				"Controlla la mie opzioni.",
				
				"Sprawdź moje opcje",
				
				"Checar minhas opções");
			
			// Each slot puts exactly one \n between the error sentence and the request to retry
			// later.
			AddRow("dataSecurity_Error",
				"An error has occurred while fetching the URL where you can manage your choices.\nPlease try again later.",
				"Une erreur s'est produite lors de la reception de l'URL où vous pouvez gérer vos choix.\nMerci de réessayer plus tard.",
				"Ha ocurrido un error al obtener la URL donde puedes ajustar tus opciones.\nPor favor vuelve a intentarlo más tarde.",
				
				"Si è verificato un errore durante il recupero dell'URL dove è possibile gestire le tue scelte.\nRitenta più tardi, per favore",
				
				"Nastąpił błąd podczas pobierania URL, dzięki któremu możesz zarządzać swoimi wyborami.\nProszę spróbować ponownie później.",
				
				"Um erro ocorreu durante a busca da URL onde você pode gerenciar suas escolhas.\nPor favor, tente mais tarde.");
			
			// The \n\n leaves a blank line between the description and the credits, and a single
			// \n separates the two credit lines. The credit text is written into each slot and is
			// not identical across all six, so credit changes are made per language.
			AddRow("about_content",
				"A Launcher created for Evdevo's Code Lyoko FanGames." +
				"\n\nCreated by MelbeLio.\nDesign by Beltator.",
				"Un launcher créé pour les fangames Code Lyoko d'Evdevo." +
				"\n\nCréé par MelbeLio.\nDesign par Beltator.",
				"Un Launcher creado para los Juegos Fan de Código Lyoko de Evdevo." +
				"\n\nCreado por Dragón Galtenor.\nDiseño por Beltator.",
				
				"Un Launcher creato per i giochi Code Lyoko FanGames di Evdevo." +
				"\n\nCreato da MelbeLio.\nDesign di Beltator.",
				
				"Launcher stworzony dla fanowskich gier Evdevo w uniwersum Code Lyoko." +
				"\n\nStworzone przez MelbeLio.\nZaprojektowane przez Beltator.",
				
				"Um Launcher criado para os FanGames de Code Lyoko do Evdevo." +
				"\n\nCriado por MelbeLio.\nDesign por Beltator.");
			
			// This is a button-length label. The English loan word in it is kept unchanged in five
			// of the six slots.
			AddRow("about_changelog",
				"See the Changelog",
				"Consulter le Changelog",
				"Ver el Changelog",
				
				"Controlla il Changelog",
				
				"Zobacz changelog",
				
				"Olhe o Changelog");
			
			// Like quitQuestion and uninstall, this heading is stored in upper case in every
			// language, because nothing here converts case.
			AddRow("passwordAsk",
				"PASSWORD REQUIRED",
				"MOT DE PASSE REQUIS",
				"CONTRASEÑA REQUERIDA",
				
				"PASSWORD RICHIESTA",
				
				"WYMAGANE HASŁO",
				
				"SENHA NECESSÁRIA");
			
			// This is a short error label with no line breaks. The slot lengths vary widely, and
			// the Italian one is much longer than the others.
			AddRow("passwordErr",
				"Password mismatch",
				"Erreur de mot de passe",
				"Contraseña incorrecta",
				
				"Corrispondenza della password inserita - errata",
				
				"Nieprawidłowe hasło",
				
				"Senha incorreta");
			
			// The es and pt slots hold the same word, and each is stored separately by AddRow.
			AddRow("passwordCheck",
				"Validate",
				"Valider",
				"Validar",
				
				"Convalidata",
				
				"Potwierdź",
				
				"Validar");
			
			// This is an upper-case title, and the es and pt slots are identical. Its ID shares
			// the unix_desktopWarning prefix with the "don't show again" row further down; GetRow
			// treats them as unrelated keys.
			AddRow("unix_desktopWarning_title",
				"WARNING",
				"ATTENTION",
				"AVISO",
				
				"ATTENZIONE",
				
				"UWAGA",
				
				"AVISO");
			
			// The command name chmod stays untranslated in every slot. The French slot uses \n\n,
			// which leaves a blank line where the other languages have a single \n.
			AddRow("linux_desktopWarning",
				"On some Linux distributions, this launcher may not be able to write the game's files to the disk on the folder you are running it ." +
				"\nIf you encounter any problem, please move the launcher's folder to the desktop or ensure the launcher can write to its own folder with" +
				" the chmod command.\nThanks.",
				"Sur certaines distributions Linux, le launcher peut ne pas être en mesure d'écrire les fichiers du jeu sur le disque dans le dossier où vous l'exécutez." +
				"\n\nSi vous rencontrez un problème, déplacez le dossier du launcher sur le bureau ou assurez-vous que le launcher puisse écrire dans son propre dossier" +
				" avec la commande chmod.\nMerci.",
				"En algunas distribuciones Linux, este launcher puede no tener permisos para escribir los archivos del juego al disco en la carpeta en la que se está ejecutando." +
				"\nSi encuentras algún problema, por favor mueve la carpeta del launcher al escritorio o asegúrate de que el launcher puede escribir en su propia carpeta" +
				" con el comando chmod.\nGracias.",
				
				"Su alcune distribuzioni Linux, questo launcher potrebbe non essere in grado di scrivere i file di gioco sul disco nella cartella  su cui il gioco è in esecuzione." +
				"\nNel caso in cui dovessi incontrare qualche problema, per favore, sposta la cartella del launcher sul desktop o assicurati che il programma possa scrivere sulla" +
				" sua propria cartella con il comando chmod.\nGrazie.",

				"Na niektórch dystrybucjach Linux'a, ten launcher może nie mieć możliwości zapisu plików gry na dysku, w katalogu z którego został uruchomiony." +
				"\nJeżeli natrafisz na jakiś problem, proszę przenieś folder launchera na pulpit lub upewnij się, że launcher może dokonywać operacji zapisu w swoim folderze, za pomocą\u00A0komendy chmod." +
				"\nDzięki.",

				"Em algumas distribuições Linux este launcher pode não ser capaz de escrever os ficheiros do jogo no disco da pasta onde o estás a correr." +
				"\nSe encontrares algum problema, por favor move a pasta do launcher para o ambiente de trabalho, ou assegura-te de que o launcher pode escrever na sua própria pasta com o comando chmod." +
				"\nObrigado.");
			
			AddRow("mac_desktopWarning",
				"On some of the older MacOS computers, this launcher may not work properly if the app bundle is not located directly in your desktop due to file writing permissions." +
				"\nIf you encounter any problem, please move the app bundle to your desktop and try again.\nThanks.",
				"Sur certains ordinateurs MacOS plus anciens, le launcher peut ne pas fonctionner correctement si le paquet d'applications n'est pas situé directement sur votre bureau (en raison des autorisations d'écriture de fichiers)." +
				"\nSi vous rencontrez un problème, déplacez le paquet d'applications sur votre bureau et réessayer.\nMerci.",
				"En algunos MacOS antiguos, este launcher puede no funcionar correctamente si el app bundle no está directamente en tu escritorio debido a los permisos de escritura de archivos." +
				"\nSi encuentras algún problema, por favor, mueve el app bundle del launcher al escritorio y vuelve a intentarlo.\nGracias.",
				
				"Su alcuni dei vecchi computer MacOS, questo launcher potrebbe non essere in grado di funzionare correttamente se il bundle dell'app non si trova direttamente sul desktop a causa dei permessi di scrittura dei file." +
				"\nNel caso in cui dovessi incontrare qualche problema, per favore, sposta il bundle dell'app sul tuo desktop e riprova.\nGrazie.",

				"Na niektórych starszych wersjach systemu macOS, launcher może nie działać prawidłowo, jeżeli aplikacja nie jest umieszczona bezpośrednio na biurku, z powodu ograniczonych uprawnień do zapisu plików." +
				"\nJeżęli natrafisz na jakiś\u00A0problem, proszę przenieś aplikację\u00A0na biurko i spróbuj ponownie.\nDzięki.",

				"Em alguns dos computadores MacOS mais antigos, este launcher pode não funcionar correctamente se o bundle da app não estiver localizado directamente no teu ambiente de trabalho, devido às permissões de escrita de ficheiros." +
				"\nSe encontrares algum problema, por favor move o bundle da app para o teu ambiente de trabalho e tenta novamente.\nObrigado.");
			
			// The French slot ends with a full stop and the others do not. Like every row, the
			// text is shown exactly as stored.
			AddRow("unix_desktopWarning_dontShowAgain",
				"Don't show again",
				"Ne plus afficher.",
				"No volver a mostrar",
				
				"Non mostrare più",
				
				"Nie pokazuj ponownie",
				
				"Não mostrar novamente");
			
			// This ID starts with a digit. That is fine for a string key looked up through rowIDs,
			// although it could not be used as a C# identifier. The Spanish slot puts its + at the
			// start of the continued line, which joins the pieces exactly as a trailing + would.
			AddRow("32b_warning",
				"You're running this program on a 32 bits computer.\nThe version of this program for this kind of computers is still experimental and may give several errors and/or crashes." +
				"\nIf you encounter any problem, it's very important that you report it to the development team.\nYou can locate them in the linked Discord server.\nThank you.",
				"Vous exécutez ce programme sur un ordinateur 32 bits.\nLa version de ce programme pour ce type d'ordinateur est encore expérimentale et peut donner plusieurs erreurs et / ou crashs." +
				"\nSi vous rencontrez un problème, il est très important que vous le signaliez à l'équipe de développement.\nVous pouvez les contacter dans le serveur Discord lié.\nMerci.",
				"Estás ejecutando este programa en un ordenador de 32 bits.\nLa versión del programa para este tipo de ordenadores es aún experimental y puede causar varios errores y/o bloqueos."
				+ "\nAnte cualquier problema, es muy importante que se informe de ello al equipo de desarrollo.\nPuedes localizarlos en el servidor de Discord vinculado.\nGracias.",

				"Stai eseguendo questo programma su un computer a 32 bit." +
				"\nLa versione di questo programma per questo tipo di computer è ancora sperimentale e potrebbe generare svariati errori e/o crashes." +
				"\nSe dovessi incontrare alcun tipo di problema, è molto importante che tu lo segnali al team di sviluppo.\nPuoi trovare i link di riferimento nel server di Discord." +
				"\nGrazie.",

				"Ten program został uruchomiony na 32-bitowym systemie operacyjnym." +
				"\n32-bitowa wersja programu jest eksperymentalna i może zawierać wiele błędów i/lub się zawieszać." +
				"\nJeśli natrafisz na jakiś problem, bardzo ważne jest, abyś zgłosił go zespołowi deweloperskiemu." +
				"\nMożesz nas znaleźć na załączonym serwerze Discord.\nDzięki.",

				"Você está executando este programa em um computador 32 bits." +
				"\nA versão deste programa para esses tipos de computadores ainda é experimental e pode retornar vários erros e/ou fechamentos." +
				"\nSe você encontrar qualquer problema, é muito importante que você o reporte para a equipe de desenvolvimento." +
				"\nVocê pode localizá-los no servidor Discord anexado.\nObrigado.");
		}

		/// <summary>
		/// This returns the Row for a given ID, or null when the ID is not registered.
		/// </summary>
		public Row GetRow(string in_RowString){
			// This starts as null so the unknown-ID branch can return it unchanged. On the found
			// path it is replaced by the indexed Row before the method returns.
			Row toReturn = null;

			// Contains and IndexOf both scan the list, so each lookup costs two linear passes over
			// about forty IDs. A Dictionary keyed by ID would also keep the two lists from
			// drifting apart.
			if(!rowIDs.Contains(in_RowString)){
				// On an unknown ID this logs an error and returns null rather than throwing, so
				// every caller must handle a null Row. The comparison is ordinal and
				// case-sensitive, so "QuitQuestion" does not match "quitQuestion".
				Debug.LogError("\""+in_RowString+"\" is not a member of the \"Popups\" IDs enumeration.");
				// With the rows the constructor adds, a null ID also ends up here:
				// List<string>.Contains returns false for null instead of throwing, and
				// concatenating null yields an empty string, so the log shows an empty pair of
				// quotes.
				return toReturn;
			}
			
			// Rows and rowIDs are filled side by side in AddRow, so an ID's index in rowIDs is
			// also the index of its Row. Anything that adds, removes or reorders one list without
			// the other breaks this lookup.
			toReturn = Rows[rowIDs.IndexOf(in_RowString)];
			// Example: "uninstall" is the ninth ID the constructor adds, so when both lists began
			// empty IndexOf returns 8, and Rows[8] is the Row built in that same AddRow call. If
			// an ID were present twice, IndexOf would return its first position, and the later Row
			// could not be reached through GetRow.
			return toReturn;
		}

		/// <summary>
		/// The argument order is English, French, Spanish, Italian, Polish, Portuguese. Each
		/// argument goes positionally into Row in that order, so swapping two arguments here or in
		/// Row's constructor files each text under the wrong language without any error.
		/// </summary>
		private void AddRow(string ID, string en, string fr, string es, string it, string pl, string pt){
			// The ID is added before the Row, and both are added unconditionally. Duplicate IDs
			// are not detected.
			rowIDs.Add(ID);
			// The ID goes into Row as well as into rowIDs, so the key is held in two places, but
			// GetRow consults only the rowIDs copy. If constructing the Row throws, rowIDs has
			// already grown by one while Rows has not, which leaves every later index off by one.
			Rows.Add(new Row(ID,en,fr,es,it,pl,pt));
		}

		//Singleton Design Pattern
		public static Popups Instance
		{
			// Reading Instance is what first touches NestedDB. That runs its static initialiser,
			// and with it the private constructor and all of its AddRow calls. Later reads return
			// the same object without rebuilding the lists.
			get{
				// If the Popups constructor throws, NestedDB's type initialisation fails, and
				// every later read of Instance throws TypeInitializationException rather than
				// retrying.
				return NestedDB.instance;
			}
		}
		/// <summary>
		/// The nested class defers building the single Popups until Instance is first read, because
		/// a static field initialiser in a class with no static constructor may run at any point
		/// before first access. The CLR runs that initialiser once, so every caller shares one
		/// instance and all rows are added exactly once.
		/// </summary>
		private class NestedDB{
			/// <summary>
			/// The nested class can call the private Popups constructor because nested types may
			/// reach the private members of the type that encloses them. Being readonly stops this
			/// field from being reassigned, but the public Rows and rowIDs lists of the object it
			/// holds can still be changed.
			/// </summary>
			internal static readonly Popups instance = new Popups();
		}
	}
}
