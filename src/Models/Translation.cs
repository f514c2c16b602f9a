/*
 * Holds every user-facing installer string for each language and exposes one active set to the
 * rest of the program. Translation is a flat set of text properties whose constructor fills in
 * Brazilian Portuguese, so a plain new Translation() is already the pt-BR set. LocalizationService
 * builds five sets once in its static constructor, registers each in a dictionary keyed by
 * language code, and starts Current at the Portuguese set. SetLanguage moves Current to another
 * registered set and quietly ignores unknown codes, so readers always get a filled Translation.
 */
using System.Collections.Generic;

namespace TelriRa.Models
{
    /// <summary>
    /// One language's complete string table. Every property is a plain settable string, so the
    /// other sets are built with object initializers that overwrite the Portuguese defaults written
    /// by the constructor.
    /// </summary>
    public class Translation
    {
        /// <summary>
        /// Becomes the dictionary key when the set is registered, so it must be unique across sets
        /// and must match exactly the code passed to SetLanguage, including letter case.
        /// </summary>
        public string LanguageCode { get; set; }
        /// <summary>
        /// The language's name written in that language itself, for example Русский for ru-RU.
        /// </summary>
        public string LanguageDisplayName { get; set; }

        // Common Controls
        public string Back { get; set; }
        /// <summary>
        /// Back and Next carry their arrow characters inside the text, so every translation has to
        /// include the &lt; or &gt; itself.
        /// </summary>
        public string Next { get; set; }
        public string Cancel { get; set; }
        public string Install { get; set; }
        public string Finish { get; set; }
        public string PlayNow { get; set; }

        // Step Titles
        public string StepWelcome { get; set; }
        /// <summary>
        /// Seven step labels, one for each wizard stage from welcome to finished; every language
        /// supplies all seven.
        /// </summary>
        public string StepChecks { get; set; }
        public string StepLocation { get; set; }
        public string StepTasks { get; set; }
        public string StepReady { get; set; }
        public string StepInstalling { get; set; }
        public string StepFinished { get; set; }

        // Welcome Page
        public string WelcomeTitle { get; set; }
        /// <summary>
        /// WelcomeTitle has one placeholder and WelcomeDesc1 has two, {0} and then {1}. Every
        /// language keeps the same indexes, so one formatting call with the same arguments works
        /// for all of them, even where the words around them are reordered.
        /// </summary>
        public string WelcomeDesc1 { get; set; }
        public string WelcomeDesc2 { get; set; }
        /// <summary>
        /// WelcomeDesc3 names the Next button by its caption, so it has to match the Next text of
        /// the same language. In Spanish, for example, both use Siguiente.
        /// </summary>
        public string WelcomeDesc3 { get; set; }

        // Checks Page
        public string ChecksTitle { get; set; }
        public string ChecksDesc { get; set; }
        /// <summary>
        /// CheckInstalled, CheckMissing and CheckChecking are the status words for a requirement
        /// line. CheckInstallMissing labels the action that installs the missing components.
        /// </summary>
        public string CheckInstalled { get; set; }
        public string CheckMissing { get; set; }
        public string CheckChecking { get; set; }
        public string CheckInstallMissing { get; set; }

        // Location Page
        public string LocationTitle { get; set; }
        public string LocationDesc { get; set; }
        public string Browse { get; set; }
        /// <summary>
        /// RequiredSpace and AvailableSpace are labels that end in a colon and have no placeholder,
        /// so the amount itself is not part of the string.
        /// </summary>
        public string RequiredSpace { get; set; }
        public string AvailableSpace { get; set; }

        // Tasks Page
        public string TasksTitle { get; set; }
        public string TasksDesc { get; set; }
        public string OptionDesktop { get; set; }
        public string OptionStartMenu { get; set; }
        /// <summary>
        /// Captions for the optional tasks. In pt-BR and en-US, OptionDefender also gives its
        /// reason in parentheses; the other languages use a shorter label.
        /// </summary>
        public string OptionDefender { get; set; }

        // Ready Page
        public string ReadyTitle { get; set; }
        public string ReadyDesc { get; set; }
        /// <summary>
        /// ReadyDestination and ReadyShortcuts are colon-ended labels for the summary. ReadyAction
        /// names the Install button, so it should match Install in the same language.
        /// </summary>
        public string ReadyDestination { get; set; }
        public string ReadyShortcuts { get; set; }
        public string ReadyAction { get; set; }

        // Installing Page
        public string InstallingTitle { get; set; }
        public string InstallingDesc { get; set; }
        /// <summary>
        /// StatusDownloading and StatusExtracting each have one {0} followed by a literal percent
        /// sign, so the argument is the bare number. InstallingTitle takes a single {0}.
        /// </summary>
        public string StatusDownloading { get; set; }
        public string StatusExtracting { get; set; }
        public string StatusShortcuts { get; set; }
        /// <summary>
        /// DownloadSpeed and DownloadRemaining are colon-ended labels with no placeholder, as is
        /// StatusShortcuts with no value at all.
        /// </summary>
        public string DownloadSpeed { get; set; }
        public string DownloadRemaining { get; set; }

        // Finished Page
        public string FinishedTitle { get; set; }
        public string FinishedDesc { get; set; }
        /// <summary>
        /// FinishedDesc and LaunchGameNow each take one {0}; the uninstall strings below use {0}
        /// for the install location, as their wording shows.
        /// </summary>
        public string LaunchGameNow { get; set; }
        public string VisitWebsite { get; set; }
        public string UninstallGame { get; set; }
        /// <summary>
        /// UninstallConfirm and UninstallNotFound take the location as {0}. UninstallError puts its
        /// {0} after two line breaks, so the detail text appears as a separate paragraph below the
        /// advice.
        /// </summary>
        public string UninstallConfirm { get; set; }
        public string UninstallComplete { get; set; }
        public string UninstallError { get; set; }
        public string UninstallNotFound { get; set; }

        // Messages & Cancel Confirm
        public string ConfirmCancel { get; set; }
        /// <summary>
        /// TitleConfirm is the window caption paired with the ConfirmCancel question; both are
        /// about cancelling setup.
        /// </summary>
        public string TitleConfirm { get; set; }

        /// <summary>
        /// Fills every property with Brazilian Portuguese. A bare new Translation() is therefore
        /// the complete pt-BR set, and any property an initializer leaves out keeps its Portuguese
        /// text.
        /// </summary>
        public Translation()
        {
            LanguageCode = "pt-BR";
            LanguageDisplayName = "Português";
            Back = "< Voltar";
            Next = "Avançar >";
            Cancel = "Cancelar";
            Install = "Instalar";
            Finish = "Concluir";
            PlayNow = "Jogar Agora";

            StepWelcome = "Bem-vindo";
            StepChecks = "Verificações";
            StepLocation = "Local";
            StepTasks = "Tarefas";
            StepReady = "Pronto";
            StepInstalling = "Instalando";
            StepFinished = "Concluído";

            // The {0} and {1} here are placeholders in the .NET composite format, so a literal
            // brace in any translation would have to be doubled.
            WelcomeTitle = "Bem-vindo ao instalador do {0}";
            WelcomeDesc1 = "Este assistente irá guiá-lo pela instalação do {0} versão {1}.";
            WelcomeDesc2 = "Recomenda-se fechar todos os outros programas antes de continuar. Isso permitirá que o instalador atualize arquivos do sistema sem precisar reiniciar o computador.";
            WelcomeDesc3 = "Clique em Avançar para continuar.";

            ChecksTitle = "Verificação de Requisitos do Sistema";
            ChecksDesc = "O instalador verificou os componentes essenciais para o funcionamento correto do jogo:";
            CheckInstalled = "Instalado";
            CheckMissing = "Não detectado";
            CheckChecking = "Verificando...";
            CheckInstallMissing = "Instalar Requisitos Faltantes Automaticamente";

            LocationTitle = "Local de Instalação";
            LocationDesc = "Selecione a pasta onde os arquivos do jogo serão instalados:";
            Browse = "Procurar...";
            RequiredSpace = "Espaço necessário:";
            AvailableSpace = "Espaço disponível:";

            TasksTitle = "Tarefas Adicionais";
            TasksDesc = "Selecione as opções desejadas para a instalação:";
            OptionDesktop = "Criar atalho na Área de Trabalho";
            OptionStartMenu = "Criar atalho no Menu Iniciar";
            OptionDefender = "Adicionar exceção no Windows Defender e Firewall (evita falso-positivo)";

            ReadyTitle = "Pronto para Instalar";
            ReadyDesc = "O assistente possui todas as informações necessárias para iniciar o download e a instalação:";
            ReadyDestination = "Pasta de destino:";
            ReadyShortcuts = "Atalhos:";
            ReadyAction = "Clique em Instalar para iniciar.";

            InstallingTitle = "Instalando {0}...";
            InstallingDesc = "Por favor, aguarde enquanto o cliente é baixado e instalado no seu computador.";
            // Formatting this with 42 gives Baixando arquivos do jogo (42%)..., with the percent
            // sign coming from the template rather than the argument.
            StatusDownloading = "Baixando arquivos do jogo ({0}%)...";
            StatusExtracting = "Extraindo arquivos do cliente ({0}%)...";
            StatusShortcuts = "Criando atalhos e configurando permissões...";
            DownloadSpeed = "Velocidade:";
            DownloadRemaining = "Restante:";

            FinishedTitle = "Instalação Concluída!";
            FinishedDesc = "O {0} foi instalado com sucesso no seu computador.";
            LaunchGameNow = "Executar {0} agora";
            // VisitWebsite and the uninstall strings spell out the game name and the site instead
            // of using placeholders, so changing either means editing every language.
            VisitWebsite = "Acessar o site oficial do TalreNor (gameportal.example)";
            UninstallGame = "Desinstalar TalreNor";
            UninstallConfirm = "Isso removerá os arquivos do TalreNor em {0} e os atalhos do jogo. Deseja continuar?";
            UninstallComplete = "TalreNor foi desinstalado com sucesso.";
            // For example, formatting with Access denied gives the advice sentence, a blank line,
            // then Access denied.
            UninstallError = "Não foi possível desinstalar o TalreNor. Feche o jogo e tente novamente.\n\n{0}";
            UninstallNotFound = "Não foi encontrada uma instalação do TalreNor em {0}.";

            ConfirmCancel = "Tem certeza que deseja cancelar a instalação?";
            TitleConfirm = "Cancelar Instalação";
        }
    }

    /// <summary>
    /// A process-wide registry of Translation sets plus the one currently selected. Because it is
    /// static, every reader shares the same Current.
    /// </summary>
    public static class LocalizationService
    {
        /// <summary>
        /// Keyed by language code with the default case-sensitive comparer, so en-us does not find
        /// en-US. Static field initializers run before the static constructor body, so the
        /// dictionary exists when the body starts adding to it.
        /// </summary>
        private static readonly Dictionary<string, Translation> Languages = new Dictionary<string, Translation>();

        /// <summary>
        /// Runs once, before the first use of any member, so all five sets are built and registered
        /// before Current can be read. Registration uses the indexer, so a repeated code would
        /// replace the earlier set rather than throw.
        /// </summary>
        static LocalizationService()
        {
            // 1. Português Brasileiro (Default)
            var ptBR = new Translation();
            // Registered under a literal key rather than ptBR.LanguageCode. The two agree only
            // because the constructor sets LanguageCode to pt-BR.
            Languages["pt-BR"] = ptBR;

            // 2. Inglês Americano (English US)
            var enUS = new Translation
            {
                LanguageCode = "en-US",
                LanguageDisplayName = "English",
                // Controls
                Back = "< Back",
                Next = "Next >",
                Cancel = "Cancel",
                Install = "Install",
                Finish = "Finish",
                PlayNow = "Play Now",

                // Steps
                StepWelcome = "Welcome",
                StepChecks = "Requirements",
                StepLocation = "Location",
                StepTasks = "Tasks",
                StepReady = "Ready",
                StepInstalling = "Installing",
                StepFinished = "Completed",

                // Welcome
                WelcomeTitle = "Welcome to {0} Setup",
                WelcomeDesc1 = "This wizard will guide you through the installation of {0} version {1}.",
                WelcomeDesc2 = "It is recommended that you close other applications before continuing.",
                WelcomeDesc3 = "Click Next to continue.",

                // Checks
                ChecksTitle = "System Requirements Check",
                ChecksDesc = "The installer checked essential components required to run the game smoothly:",
                CheckInstalled = "Installed",
                CheckMissing = "Not detected",
                CheckChecking = "Checking...",
                CheckInstallMissing = "Install Missing Requirements Automatically",

                // Location
                LocationTitle = "Installation Location",
                LocationDesc = "Select the folder where game files will be installed:",
                Browse = "Browse...",
                RequiredSpace = "Required space:",
                AvailableSpace = "Available space:",

                // Tasks
                TasksTitle = "Additional Tasks",
                TasksDesc = "Select optional setup preferences:",
                OptionDesktop = "Create Desktop shortcut",
                OptionStartMenu = "Create Start Menu shortcut",
                OptionDefender = "Add Windows Defender and Firewall exclusion (prevents false positives)",

                // Ready
                ReadyTitle = "Ready to Install",
                ReadyDesc = "Setup is now ready to begin downloading and installing the client:",
                ReadyDestination = "Destination folder:",
                ReadyShortcuts = "Shortcuts:",
                ReadyAction = "Click Install to begin.",

                // Installing
                InstallingTitle = "Installing {0}...",
                InstallingDesc = "Please wait while game files are being downloaded and installed.",
                StatusDownloading = "Downloading game files ({0}%)...",
                StatusExtracting = "Extracting client files ({0}%)...",
                StatusShortcuts = "Creating shortcuts and configuring permissions...",
                DownloadSpeed = "Speed:",
                DownloadRemaining = "Remaining:",

                // Finished
                FinishedTitle = "Installation Complete!",
                FinishedDesc = "{0} has been successfully installed on your computer.",
                LaunchGameNow = "Launch {0} now",
                VisitWebsite = "Visit official TalreNor website (gameportal.example)",
                UninstallGame = "Uninstall TalreNor",
                UninstallConfirm = "This will remove TalreNor files from {0} and the game shortcuts. Continue?",
                UninstallComplete = "TalreNor was successfully uninstalled.",
                UninstallError = "TalreNor could not be uninstalled. Close the game and try again.\n\n{0}",
                UninstallNotFound = "No TalreNor installation was found at {0}.",

                // Confirm
                ConfirmCancel = "Are you sure you want to cancel setup?",
                TitleConfirm = "Cancel Setup"
            };
            // From here on, each set is keyed by its own LanguageCode, so the key and the property
            // always match.
            Languages[enUS.LanguageCode] = enUS;

            // 3. Espanhol (Español)
            var esES = new Translation
            {
                LanguageCode = "es-ES",
                LanguageDisplayName = "Español",
                // Controls
                Back = "< Volver",
                Next = "Siguiente >",
                Cancel = "Cancelar",
                Install = "Instalar",
                Finish = "Finalizar",
                PlayNow = "Jugar Ahora",

                // Steps
                StepWelcome = "Bienvenida",
                StepChecks = "Requisitos",
                StepLocation = "Ubicación",
                StepTasks = "Tareas",
                StepReady = "Listo",
                StepInstalling = "Instalando",
                StepFinished = "Completado",

                // Welcome
                WelcomeTitle = "Bienvenido al instalador de {0}",
                WelcomeDesc1 = "Este asistente le guiará a través de la instalación de {0} versión {1}.",
                WelcomeDesc2 = "Se recomienda cerrar los demás programas antes de continuar.",
                WelcomeDesc3 = "Haga clic en Siguiente para continuar.",

                // Checks
                ChecksTitle = "Comprobación de Requisitos",
                ChecksDesc = "El instalador ha verificado los componentes esenciales para el juego:",
                CheckInstalled = "Instalado",
                CheckMissing = "No detectado",
                CheckChecking = "Comprobando...",
                CheckInstallMissing = "Instalar Requisitos Faltantes Automáticamente",

                // Location
                LocationTitle = "Ubicación de Instalación",
                LocationDesc = "Seleccione la carpeta donde se instalará el juego:",
                Browse = "Examinar...",
                RequiredSpace = "Espacio requerido:",
                AvailableSpace = "Espacio disponible:",

                // Tasks
                TasksTitle = "Tareas Adicionales",
                TasksDesc = "Seleccione las opciones deseadas:",
                OptionDesktop = "Crear acceso directo en el Escritorio",
                OptionStartMenu = "Crear acceso directo en el Menú Inicio",
                OptionDefender = "Agregar exclusión en Windows Defender y Firewall",

                // Ready
                ReadyTitle = "Listo para Instalar",
                ReadyDesc = "El asistente está listo para comenzar la instalación:",
                ReadyDestination = "Carpeta de destino:",
                ReadyShortcuts = "Accesos directos:",
                ReadyAction = "Haga clic en Instalar para comenzar.",

                // Installing
                InstallingTitle = "Instalando {0}...",
                InstallingDesc = "Por favor espere mientras los archivos se descargan e instalan.",
                StatusDownloading = "Descargando archivos ({0}%)...",
                StatusExtracting = "Extrayendo cliente ({0}%)...",
                StatusShortcuts = "Creando accesos directos...",
                DownloadSpeed = "Velocidad:",
                DownloadRemaining = "Restante:",

                // Finished
                FinishedTitle = "¡Instalación Finalizada!",
                FinishedDesc = "{0} se ha instalado correctamente en su equipo.",
                LaunchGameNow = "Iniciar {0} ahora",
                VisitWebsite = "Visitar el sitio web oficial (gameportal.example)",
                UninstallGame = "Desinstalar TalreNor",
                UninstallConfirm = "Esto eliminará los archivos de TalreNor en {0} y los accesos directos del juego. ¿Desea continuar?",
                UninstallComplete = "TalreNor se desinstaló correctamente.",
                UninstallError = "No se pudo desinstalar TalreNor. Cierre el juego e inténtelo de nuevo.\n\n{0}",
                UninstallNotFound = "No se encontró una instalación de TalreNor en {0}.",

                // Confirm
                ConfirmCancel = "¿Está seguro de que desea cancelar?",
                TitleConfirm = "Cancelar Instalación"
            };
            // Each set is added only after its initializer completes, so a registered set never
            // has half its strings filled in.
            Languages[esES.LanguageCode] = esES;

            // 4. Filipino (Tagalog)
            var filPH = new Translation
            {
                LanguageCode = "fil-PH",
                LanguageDisplayName = "Filipino",
                // Controls
                Back = "< Bumalik",
                Next = "Kasunod >",
                Cancel = "Kanselahin",
                Install = "I-install",
                Finish = "Tapusin",
                PlayNow = "Maglaro Ngayon",

                // Steps
                StepWelcome = "Maligayang Pagdating",
                StepChecks = "Pagsusuri",
                StepLocation = "Lokasyon",
                StepTasks = "Mga Gawain",
                StepReady = "Handa na",
                StepInstalling = "Nag-i-install",
                StepFinished = "Tapos na",

                // Welcome
                WelcomeTitle = "Maligayang Pagdating sa Installer ng {0}",
                WelcomeDesc1 = "Gagabayan ka ng wizard na ito sa pag-install ng {0} bersyon {1}.",
                WelcomeDesc2 = "Inirerekomenda na isara ang lahat ng programa bago magpatuloy.",
                WelcomeDesc3 = "I-click ang Kasunod para magpatuloy.",

                // Checks
                ChecksTitle = "Pagsusuri sa Requisitos ng Sistema",
                ChecksDesc = "Sinuri ng installer ang mahahalagang bahagi para sa laro:",
                CheckInstalled = "Naka-install",
                CheckMissing = "Hindi nakita",
                CheckChecking = "Sinusuri...",
                CheckInstallMissing = "Awtomatikong I-install ang mga Kulang",

                // Location
                LocationTitle = "Lokasyon ng Pag-install",
                LocationDesc = "Piliin ang folder kung saan ilalagay ang laro:",
                Browse = "Maghanap...",
                RequiredSpace = "Kailangang espasyo:",
                AvailableSpace = "Magagamit na espasyo:",

                // Tasks
                TasksTitle = "Mga Karagdagang Pagpipilian",
                TasksDesc = "Piliin ang iyong kagustuhan sa pag-install:",
                OptionDesktop = "Gumawa ng shortcut sa Desktop",
                OptionStartMenu = "Gumawa ng shortcut sa Start Menu",
                OptionDefender = "Magdagdag ng exception sa Windows Defender",

                // Ready
                ReadyTitle = "Handa nang I-install",
                ReadyDesc = "Handa na ang wizard para sa pag-download at pag-install:",
                ReadyDestination = "Folder ng destinasyon:",
                ReadyShortcuts = "Mga shortcut:",
                ReadyAction = "I-click ang I-install upang magsimula.",

                // Installing
                InstallingTitle = "Nag-i-install ng {0}...",
                InstallingDesc = "Mangyaring maghintay habang dina-download ang laro.",
                StatusDownloading = "Dina-download ang mga file ({0}%)...",
                StatusExtracting = "Kinukuha ang mga file ({0}%)...",
                StatusShortcuts = "Gumagawa ng mga shortcut...",
                DownloadSpeed = "Bilis:",
                DownloadRemaining = "Natitira:",

                // Finished
                FinishedTitle = "Tapos na ang Pag-install!",
                FinishedDesc = "Matagumpay na na-install ang {0} sa iyong computer.",
                LaunchGameNow = "Buksan ang {0} ngayon",
                VisitWebsite = "Bisitahin ang website ng TalreNor (gameportal.example)",
                UninstallGame = "I-uninstall ang TalreNor",
                UninstallConfirm = "Aalisin nito ang mga file ng TalreNor sa {0} at ang mga shortcut ng laro. Magpatuloy?",
                UninstallComplete = "Matagumpay na na-uninstall ang TalreNor.",
                UninstallError = "Hindi ma-uninstall ang TalreNor. Isara ang laro at subukan muli.\n\n{0}",
                UninstallNotFound = "Walang nakitang installation ng TalreNor sa {0}.",

                // Confirm
                ConfirmCancel = "Sigurado ka bang nais mong kanselahin?",
                TitleConfirm = "Kanselahin ang Pag-install"
            };
            // Every initializer repeats the full property list of Translation; any property
            // missing from one would show the Portuguese text in that language.
            Languages[filPH.LanguageCode] = filPH;

            // 5. Russo (Русский)
            var ruRU = new Translation
            {
                LanguageCode = "ru-RU",
                LanguageDisplayName = "Русский",
                // Controls
                Back = "< Назад",
                Next = "Далее >",
                Cancel = "Отмена",
                Install = "Установить",
                Finish = "Завершить",
                PlayNow = "Играть Сейчас",

                // Steps
                StepWelcome = "Приветствие",
                StepChecks = "Проверка",
                StepLocation = "Папка",
                StepTasks = "Задачи",
                StepReady = "Готово к установке",
                StepInstalling = "Установка",
                StepFinished = "Завершено",

                // Welcome
                WelcomeTitle = "Мастер установки {0}",
                WelcomeDesc1 = "Этот мастер поможет вам установить {0} версии {1}.",
                WelcomeDesc2 = "Рекомендуется закрыть другие приложения перед продолжением.",
                WelcomeDesc3 = "Нажмите Далее, чтобы продолжить.",

                // Checks
                ChecksTitle = "Проверка системных требований",
                ChecksDesc = "Установщик проверил компоненты, необходимые для игры:",
                CheckInstalled = "Установлено",
                CheckMissing = "Не обнаружено",
                CheckChecking = "Проверка...",
                CheckInstallMissing = "Установить недостающие компоненты автоматически",

                // Location
                LocationTitle = "Папка установки",
                LocationDesc = "Укажите папку, в которую будет установлен клиент:",
                Browse = "Обзор...",
                RequiredSpace = "Требуется места:",
                AvailableSpace = "Доступно места:",

                // Tasks
                TasksTitle = "Дополнительные задачи",
                TasksDesc = "Выберите дополнительные параметры:",
                OptionDesktop = "Создать ярлык на Рабочем столе",
                OptionStartMenu = "Создать ярлык в Меню Пуск",
                OptionDefender = "Добавить исключение в Защитник Windows и Брандмауэр",

                // Ready
                ReadyTitle = "Все готово к установке",
                ReadyDesc = "Мастер готов начать загрузку и распаковку клиента:",
                ReadyDestination = "Папка установки:",
                ReadyShortcuts = "Ярлыки:",
                ReadyAction = "Нажмите Установить для начала.",

                // Installing
                InstallingTitle = "Установка {0}...",
                InstallingDesc = "Пожалуйста, подождите, пока клиент загружается и распаковывается.",
                StatusDownloading = "Загрузка файлов игры ({0}%)...",
                StatusExtracting = "Распаковка клиента ({0}%)...",
                StatusShortcuts = "Создание ярлыков и настройка...",
                DownloadSpeed = "Скорость:",
                DownloadRemaining = "Осталось:",

                // Finished
                FinishedTitle = "Установка завершена!",
                FinishedDesc = "{0} успешно установлен на ваш компьютер.",
                LaunchGameNow = "Запустить {0} сейчас",
                VisitWebsite = "Перейти на сайт TalreNor (gameportal.example)",
                UninstallGame = "Удалить TalreNor",
                UninstallConfirm = "Будут удалены файлы TalreNor из {0} и ярлыки игры. Продолжить?",
                UninstallComplete = "TalreNor успешно удалён.",
                UninstallError = "Не удалось удалить TalreNor. Закройте игру и повторите попытку.\n\n{0}",
                UninstallNotFound = "Установка TalreNor не найдена в {0}.",

                // Confirm
                ConfirmCancel = "Вы уверены, что хотите отменить установку?",
                TitleConfirm = "Отмена установки"
            };
            // This is the fifth and last set, so AvailableLanguages yields five entries.
            Languages[ruRU.LanguageCode] = ruRU;

            // Assigned after all registrations, so Current is the same instance that is stored
            // under pt-BR, and SetLanguage with pt-BR later returns to this same object.
            Current = ptBR;
        }

        /// <summary>
        /// Never null once the static constructor has run, and only SetLanguage changes it. Current
        /// is the stored instance itself, so assigning one of its properties changes that language
        /// for every later reader.
        /// </summary>
        public static Translation Current { get; private set; }

        /// <summary>
        /// A live view over the dictionary's values rather than a snapshot. Dictionary does not
        /// promise an enumeration order, so anything that needs a fixed order has to sort the sets
        /// itself.
        /// </summary>
        public static IEnumerable<Translation> AvailableLanguages => Languages.Values;

        /// <summary>
        /// Moves Current to the set registered under code. An unknown code such as fr-FR leaves
        /// Current unchanged without an error, while a null code makes TryGetValue throw
        /// ArgumentNullException.
        /// </summary>
        public static void SetLanguage(string code)
        {
            if (Languages.TryGetValue(code, out var translation))
            {
                // Only Current changes; nothing here raises a notification, so text that is
                // already on screen stays as it is until it is read again.
                Current = translation;
            }
        }
    }
}
