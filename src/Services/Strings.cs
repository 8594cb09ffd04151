/*
 * Holds every piece of interface text as rows of translations and returns the one for the current
 * language. The rows sit in a static table keyed by string, with one text per language in the
 * order of Codes. A single shared instance keeps the current language as an index, and that index
 * also picks the formatting culture. All lookups go through Get, which falls back to the English
 * text for a missing translation and to the key itself for an unknown key. The static helpers T
 * and F translate and format text for callers. Ago, Count and Plural build relative times with the
 * correct plural form. Changing Lang raises change notifications, so bound text refreshes and code
 * that builds text by hand can rebuild it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TcPluginManager.Services
{
    /// <summary>
    /// User interface text in ten languages.
    /// 
    /// Each entry holds the text in the order of <see cref="Codes"/>. A missing
    /// translation falls back to English, and an unknown key is shown as it is.
    /// Display formats number the arguments they use, so nothing depends on the
    /// word order of a language.
    /// </summary>
    public sealed class Strings : INotifyPropertyChanged
    {
        /// <summary>
        /// The one shared instance that all the static helpers (T, F, Ago, Plural) read the
        /// language from. Its _index starts at 0, so text stays English until Lang is set, and Pick
        /// does not set it. Static field initializers run in the order written, and this one runs
        /// before Codes, CultureNames and Table are assigned. The instance must therefore not read
        /// any of them while it is being constructed. Only the implicit constructor runs here, and
        /// it reads none of them.
        /// </summary>
        public static Strings Instance { get; } = new Strings();

        /// <summary>The interface languages, in the order of the translations in the table.</summary>
        public static readonly string[] Codes = { "en", "ru", "pl", "fr", "de", "es", "cs", "it", "nl", "sk" };

        /// <summary>
        /// The culture that matches each interface language, used to format
        /// dates and numbers.
        /// </summary>
        private static readonly string[] CultureNames =
        { "en-GB", "ru-RU", "pl-PL", "fr-FR", "de-DE", "es-ES", "cs-CZ", "it-IT", "nl-NL", "sk-SK" };

        /// <summary>
        /// Position of the current language in Codes. The same position picks the culture in
        /// CultureNames and the text inside each Table row. Only the Lang setter writes it, and it
        /// stores a result of Array.IndexOf clamped at 0, so the value stays between 0 and
        /// Codes.Length - 1. That keeps Codes[_index] and CultureNames[_index] in range. Table rows
        /// may be shorter than Codes, and Get handles that case.
        /// </summary>
        private int _index;

        /// <summary>
        /// Raised only by the Lang setter, once for the indexer and once for Lang itself. No other
        /// member of the class raises it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Raised when the language changes, so elements that are not data-bound to
        /// the indexer can re-read their text.</summary>
        public event Action LanguageChanged;

        /// <summary>
        /// The interface language code. An unknown code selects English.
        /// </summary>
        public string Lang
        {
            // Returns the code for the stored index, not the value last assigned. After assigning
            // an unknown code such as "xx", Lang therefore reads back "en", and callers comparing
            // against Lang see the effective language.
            get { return Codes[_index]; }
            // Turns a code into an index and announces the change. Any string is accepted and the
            // setter never throws. A null, an unknown code, or the wrong case selects English.
            set
            {
                // Array.IndexOf compares with string equality, which is exact and case-sensitive.
                // It gives -1 for a code not in Codes, including null and "EN". Math.Max turns
                // that -1 into 0, which is English. Examples: "de" gives 4, "sk" gives 9, and "pt"
                // gives -1, which becomes 0.
                int next = Math.Max(0, Array.IndexOf(Codes, value));
                // Returning early means no event is raised when the index does not change. This
                // covers re-assigning the current code and assigning an unknown code while English
                // is already selected, since both map to the same index. Listeners therefore
                // refresh only on a real switch of language.
                if (next == _index) return;
                // The index is stored before any event fires, so handlers that call T, F, Ago or
                // the indexer already get the new language's text and culture.
                _index = next;
                // "Item[]" is the property name data binding uses for an indexer. Raising it makes
                // every binding that goes through this[key] read its text again. Without it, bound
                // labels would keep the old language, because the indexer has no other way to
                // report a change.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Item[]"));
                // Reports a change of Lang itself, separately from the indexer, for anything bound
                // to the code rather than to the text.
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Lang)));
                // Fired last, after both property notifications, for text built by calling T, F or
                // Ago. Those calls return plain strings that do not update on their own, so their
                // owners must rebuild them when this event fires.
                LanguageChanged?.Invoke();
            }
        }

        /// <summary>The catalogue's own code for the same language: "en" or "ru".</summary>
        public string CatalogLang { get { return Lang == "ru" ? "ru" : "en"; } }

        /// <summary>Resolves an unset setting to the Windows interface language if it is one of the codes, otherwise English.</summary>
        public static string Pick(string setting)
        {
            // An explicit setting wins and is returned unchanged, even if it is not one of the
            // Codes. Such a value becomes English only once it is assigned to Lang. Only null
            // counts as unset and leads to the check of the Windows language below.
            if (setting != null) return setting;
            // The ISO 639-1 two-letter name of the user interface culture. Every regional variant
            // of a language maps to the same code: both cs-CZ and de-AT reduce to their language
            // part, "cs" and "de".
            string two = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            // Only a language in Codes is accepted. Any other Windows language, such as Portuguese
            // ("pt"), gives "en". The result is a code, not an index, and it takes effect only
            // when a caller assigns it to Lang.
            return Array.IndexOf(Codes, two) >= 0 ? two : "en";
        }

        /// <summary>The culture the interface language names; used when text that is not in this table — dates, above all — is formatted.</summary>
        public CultureInfo Culture { get { return CultureInfo.GetCultureInfo(CultureNames[_index]); } }

        /// <summary>The text for a key in the current language; the key as given, if it's unknown.</summary>
        public string this[string key] { get { return Get(key); } }

        /// <summary>A key to display, translated.</summary>
        public static string T(string key) { return Instance.Get(key); }

        /// <summary>A key to display, formatted in the interface language's culture.</summary>
        public static string F(string key, params object[] args)
        {
            // Fetches the format text through T, so the current language and the English or key
            // fallback both apply. It then formats with Culture, so numeric and date placeholders
            // follow the interface language rather than Windows. Example: F("DownloadingP", 0.42)
            // gives "Downloading… 42%" in English, and the percent spacing follows each culture's
            // own rules. The arguments must cover every numbered placeholder in the chosen text:
            // "SavedManual" and "TcText" use both {0} and {1}, and string.Format throws
            // FormatException when a placeholder index has no argument.
            return string.Format(Instance.Culture, T(key), args);
        }

        /// <summary>"2 minutes ago", in the interface language.</summary>
        public static string Ago(TimeSpan age)
        {
            // Filled by the hour, minute and day branches. The under-a-minute branch returns
            // directly and never reaches the final format.
            string span;
            // Any age under one minute, including a negative age, returns the bare "JustNow" text
            // without the "Ago" wrapper, so English reads "just now" and not "just now ago". The
            // later branches truncate with (int): 59.9 minutes counts as 59 minutes, and 1 day 23
            // hours counts as 1 day, so hours are dropped once a day is reached. The hour branch
            // appends the leftover minutes of the hour (age.Minutes) only when they are above
            // zero. So 1 h 5 min gives "1 hour 5 minutes", while exactly 2 h gives "2 hours".
            if (age.TotalMinutes < 1) return T("JustNow");
            else if (age.TotalHours < 1) span = Count((int)age.TotalMinutes, "UnitMinute");
            else if (age.TotalDays < 1) span = Count((int)age.TotalHours, "UnitHour") +
                (age.Minutes > 0 ? " " + Count(age.Minutes, "UnitMinute") : "");
            else span = Count((int)age.TotalDays, "UnitDay");
            // Places the counted span into the language's "Ago" pattern, where {0} stands first
            // ("{0} ago", "{0} temu") or last ("il y a {0}", "vor {0}"). Traced in Russian for 1 h
            // 5 min: "1 час" + " " + "5 минут" becomes "1 час 5 минут назад". The only argument is
            // already a string, so the culture this overload uses has no effect on the result.
            return string.Format(T("Ago"), span);
        }

        /// <summary>
        /// Builds "&lt;number&gt; &lt;word&gt;" for one unit. The row for unitKey is fetched in the
        /// current language through T, split on '|' into its forms, and passed with n to Plural. If
        /// the current language has no entry, T returns the English row, whose two forms Plural
        /// handles by the two-form rule. An unknown key comes back from T as is, with no '|', so
        /// its single form is used for every number.
        /// </summary>
        private static string Count(int n, string unitKey)
        {
            // Example: Count(3, "UnitMinute") with Polish selected splits "minutę|minuty|minut"
            // into three forms. Plural returns "minuty", and the result is "3 minuty". The number
            // is written by int's default formatting, as plain digits with no group separator, so
            // 1200 stays "1200".
            return n + " " + Plural(n, T(unitKey).Split('|'));
        }

        /// <summary>Picks the right form of a counted word for the number.</summary>
        /// <remarks>Two forms are singular and plural; French also uses the
        /// singular for zero. With three, Russian and Polish decide by the last
        /// digit — 1 (Russian only, not 11), 2⁠–⁠4 (not 12⁠–⁠14) and the rest —
        /// and the other languages by the number itself: 1, 2⁠–⁠4 and the rest.</remarks>
        private static string Plural(int n, string[] forms)
        {
            // Two-form rows use the first form for exactly 1 and the last form otherwise, whatever
            // the language. French alone also takes the singular for 0, so 0 gives "0 minute" in
            // French but "0 minutes" in English. With a single form, the first and last entries
            // are the same, so it is returned for every number. The choice depends on the number
            // of '|'-separated parts, not on the language, so any row with three or more parts
            // goes on to the switch.
            if (forms.Length < 3)
                return n == 1 || (n == 0 && Instance.Lang == "fr")
                    ? forms[0] : forms[forms.Length - 1];

            // unit is the last digit and tens is the last two digits. Both are needed because
            // 11–14 end in 1–4 yet take the "many" form in Russian and Polish. Example: 112 gives
            // unit 2 and tens 12, so it falls outside the 2–4 rule. Ago passes only positive
            // counts here.
            int unit = n % 10, tens = n % 100;
            // The rule follows the current interface language, so the forms passed in must be that
            // language's row. Count keeps to this by fetching the row through T under the same
            // Lang. The Czech and Slovak unit rows also have three parts, but they fall to the
            // default case.
            switch (Instance.Lang)
            {
                // Russian checks the singular first, then the few form, and leaves the rest to the
                // many form.
                case "ru":
                    // The singular applies when the last digit is 1 except where the last two
                    // digits are 11. So 1, 21 and 101 give "минуту", while 11 and 111 pass this
                    // test and end as "минут" on the next line.
                    if (unit == 1 && tens != 11) return forms[0];
                    // A last digit of 2–4 outside the teens takes the second form, and everything
                    // else takes the third. So 2, 23 and 104 give "минуты", while 12–14, 5–20, 25
                    // and 100 give "минут".
                    return unit >= 2 && unit <= 4 && (tens < 12 || tens > 14) ? forms[1] : forms[2];
                // Polish uses the same few-form rule as Russian but a narrower singular.
                case "pl":
                    // Only exactly 1 is singular. 21, 31 and 101 continue to the next line, and
                    // because their last digit is 1 they get the third form: "21 minut".
                    if (n == 1) return forms[0];
                    // The few-form test matches Russian: 2–4, 22–24 and 32 give "minuty", while
                    // 5–21 and 112 give "minut".
                    return unit >= 2 && unit <= 4 && (tens < 12 || tens > 14) ? forms[1] : forms[2];
                // Every other language reaching the switch uses this rule. Among the table's rows,
                // that means Czech and Slovak, whose unit rows are the only other ones with three
                // parts.
                default:
                    // Decides by the whole number, not its last digits: 1 takes the first form,
                    // 2–4 the second, and 0 or 5 and above the third. So 22 takes the third form
                    // here, although it takes the second in Russian. In the Czech and Slovak unit
                    // rows the second and third parts are the same text, so their output only
                    // differs between 1 and more than 1.
                    return n == 1 ? forms[0] : n >= 2 && n <= 4 ? forms[1] : forms[2];
            }
        }

        /// <summary>
        /// Shared by the indexer and by the static T, so bound text and text built in code follow
        /// the same fallback rules and always yield a string for a non-null key.
        /// </summary>
        private string Get(string key)
        {
            // Receives the row for the key: one text per language in Codes order, possibly shorter
            // than Codes.
            string[] texts;
            // An unknown key comes back as written, so a misspelt or new key appears on screen
            // under its own name instead of failing. Keys compare exactly and case-sensitively, so
            // "retry" does not find "Retry". A null key is not returned: Dictionary rejects it
            // with ArgumentNullException.
            if (!Table.TryGetValue(key, out texts)) return key;
            // Falls back to the first entry, English, when the row is shorter than the current
            // index or the slot holds null. Rows with one entry, such as "TcText" and "SecTc",
            // therefore give the same text in every language. Traced with Czech selected: _index
            // is 6, "SecTc" has length 1, and since 6 >= 1 the text "Total Commander" is returned.
            if (_index >= texts.Length || texts[_index] == null) return texts[0];
            // The normal case: the translation at the current language's position, which matches
            // its position in Codes.
            return texts[_index];
        }

        /// <summary>
        /// Each key maps to its texts in the order of Codes, from English at 0 and Russian at 1 up
        /// to Slovak at 9. Rows may be shorter, and Get then uses English. Texts holding {0} or
        /// {1}, including {0:P0}, are format strings for F. The '|' in Unit rows separates plural
        /// forms for Count, while in "IniFilter" it separates description and pattern pairs of the
        /// file dialog filter format. Some texts are fragments: "ByAuthor" starts with " · ",
        /// "TcFolderNotShown" starts in lowercase, and "AboutCatalog1" and "AboutCatalog2" carry
        /// their own joining spaces. Rows use indexer initializers, so a repeated key replaces the
        /// earlier row without an error.
        /// </summary>
        private static readonly Dictionary<string, string[]> Table =
            new Dictionary<string, string[]>
        {
            // 1. App/header/nav ================================================
            ["AppTitle"]     = new[] { "Plugin Manager for Total Commander", "Менеджер плагинов для Total Commander", "Menedżer wtyczek dla Total Commander",
                "Gestionnaire de plugins pour Total Commander", "Plugin-Manager für Total Commander",
                "Gestor de plugins para Total Commander", "Správce pluginů pro Total Commander",
                "Gestore dei plugin per Total Commander", "Pluginbeheer voor Total Commander", "Správca pluginov pre Total Commander" },
            ["HeaderTitle"]  = new[] { "Plugin Manager", "Менеджер плагинов", "Menedżer wtyczek",
                "Gestionnaire de plugins", "Plugin-Manager", "Gestor de plugins", "Správce pluginů",
                "Gestore dei plugin", "Pluginbeheer", "Správca pluginov" },
            ["HeaderSub"]    = new[] { "for Total Commander", "для Total Commander", "dla Total Commander",
                "pour Total Commander", "für Total Commander", "para Total Commander",
                "pro Total Commander", "per Total Commander", "voor Total Commander", "pre Total Commander" },
            ["NavDiscover"]  = new[] { "Discover", "Обзор", "Przeglądaj", "Découvrir", "Entdecken", "Descubrir",
                "Procházet", "Scopri", "Ontdekken", "Prehľadávať" },
            ["NavUpdates"]   = new[] { "Updates", "Обновления", "Aktualizacje", "Mises à jour", "Updates", "Actualizaciones",
                "Aktualizace", "Aggiornamenti", "Updates", "Aktualizácie" },
            ["NavNew"]       = new[] { "New plugins", "Новые плагины", "Nowe wtyczki", "Nouveaux plugins",
                "Neue Plugins", "Plugins nuevos", "Nové pluginy", "Nuovi plugin", "Nieuwe plugins", "Nové pluginy" },
            ["NavInstalled"] = new[] { "Installed", "Установленные", "Zainstalowane", "Installés",
                "Installiert", "Instalados", "Nainstalované", "Installati", "Geïnstalleerd", "Nainštalované" },
            ["NavSettings"]  = new[] { "Settings", "Настройки", "Ustawienia", "Paramètres", "Einstellungen",
                "Configuración", "Nastavení", "Impostazioni", "Instellingen", "Nastavenia" },
            ["NavAbout"]     = new[] { "About", "О программе", "O programie", "À propos", "Info", "Acerca de",
                "O programu", "Informazioni", "Over", "O programe" },

            ["Refresh"]      = new[] { "Refresh", "Обновить список", "Odśwież",
                "Actualiser", "Aktualisieren", "Actualizar", "Obnovit", "Aggiorna", "Vernieuwen", "Obnoviť" },

            ["PageDiscover"] = new[] { "Discover plugins", "Обзор плагинов", "Przeglądaj wtyczki",
                "Découvrir des plugins", "Plugins entdecken", "Descubrir plugins", "Procházet pluginy",
                "Scopri i plugin", "Plugins ontdekken", "Prehľadávať pluginy" },
            ["PageUpdates"]  = new[] { "Updates available", "Доступные обновления", "Dostępne aktualizacje",
                "Mises à jour disponibles", "Verfügbare Updates", "Actualizaciones disponibles",
                "Dostupné aktualizace", "Aggiornamenti disponibili", "Beschikbare updates", "Dostupné aktualizácie" },
            ["PageNew"]      = new[] { "New plugins", "Новые плагины", "Nowe wtyczki", "Nouveaux plugins",
                "Neue Plugins", "Plugins nuevos", "Nové pluginy", "Nuovi plugin", "Nieuwe plugins", "Nové pluginy" },
            ["PageInstalled"]= new[] { "Installed", "Установленные", "Zainstalowane", "Installés",
                "Installiert", "Instalados", "Nainstalované", "Installati", "Geïnstalleerd", "Nainštalované" },
            ["PageSettings"] = new[] { "Settings", "Настройки", "Ustawienia", "Paramètres", "Einstellungen",
                "Configuración", "Nastavení", "Impostazioni", "Instellingen", "Nastavenia" },
            ["PageAbout"]    = new[] { "About", "О программе", "O programie", "À propos", "Info", "Acerca de",
                "O programu", "Informazioni", "Over", "O programe" },

            ["SearchHint"]   = new[] { "Search plugins, e.g. 7zip, ftp, image viewer…",
                "Поиск плагинов, например 7zip, ftp, просмотр изображений…", "Szukaj wtyczek, np. 7zip, ftp, przeglądarka obrazów…",
                "Rechercher des plugins, p. ex. 7zip, ftp, visionneuse d'images…", "Plugins suchen, z. B. 7zip, ftp, Bildbetrachter…",
                "Buscar plugins, p. ej. 7zip, ftp, visor de imágenes…", "Hledat pluginy, např. 7zip, ftp, prohlížeč obrázků…",
                "Cerca plugin, ad es. 7zip, ftp, visualizzatore di immagini…", "Plugins zoeken, bijv. 7zip, ftp, afbeeldingsviewer…",
                "Hľadať pluginy, napr. 7zip, ftp, prehliadač obrázkov…" },
            ["SortBy"]       = new[] { "Sort by", "Сортировка", "Sortuj według", "Trier par", "Sortieren nach", "Ordenar por",
                "Řadit podle", "Ordina per", "Sorteren op", "Zoradiť podľa" },
            ["SortUpdated"]  = new[] { "Recently updated", "Недавно обновлённые", "Ostatnio zaktualizowane",
                "Mis à jour récemment", "Zuletzt aktualisiert", "Actualizados recientemente",
                "Nedávno aktualizované", "Aggiornati di recente", "Onlangs bijgewerkt", "Nedávno aktualizované" },
            ["SortName"]     = new[] { "Name", "Название", "Nazwa", "Nom", "Name", "Nombre",
                "Název", "Nome", "Naam", "Názov" },
            ["SortDownloads"]= new[] { "Most downloaded", "Самые скачиваемые", "Najczęściej pobierane",
                "Les plus téléchargés", "Am häufigsten heruntergeladen", "Más descargados",
                "Nejstahovanější", "Più scaricati", "Meest gedownload", "Najsťahovanejšie" },
            ["ChipAll"]      = new[] { "All", "Все", "Wszystkie", "Tous", "Alle", "Todos", "Vše", "Tutti",
                "Alle", "Všetky" },
            ["ChipRecommended"] = new[] { "Recommended", "Рекомендуемые", "Polecane",
                "Recommandés", "Empfohlen", "Recomendados", "Doporučené", "Consigliati", "Aanbevolen", "Odporúčané" },

            ["TcNotFound"]   = new[] { "Total Commander not found", "Total Commander не найден", "Nie znaleziono Total Commandera",
                "Total Commander introuvable", "Total Commander nicht gefunden", "No se encontró Total Commander",
                "Total Commander nebyl nalezen", "Total Commander non trovato", "Total Commander niet gevonden",
                "Total Commander sa nenašiel" },
            ["TcText"]       = new[] { "Total Commander {0}\n{1}" },
            // Total Commander's bitness, and warnings about its setup.
            ["Bit64"]        = new[] { "64-bit", "64-бит", "64-bitowy", "64 bits", "64-Bit", "64 bits",
                "64bitový", "64 bit", "64-bits", "64-bitový" },
            ["Bit32"]        = new[] { "32-bit", "32-бит", "32-bitowy", "32 bits", "32-Bit", "32 bits",
                "32bitový", "32 bit", "32-bits", "32-bitový" },
            ["TcWarnAdmin"]  = new[] { "TC runs as administrator: installs will ask for admin rights.",
                "TC запущен от имени администратора: установка запросит права администратора.",
                "TC działa jako administrator: instalacja poprosi o uprawnienia administratora.",
                "TC s'exécute en tant qu'administrateur : l'installation demandera les droits d'administrateur.",
                "TC läuft als Administrator: Installationen fragen nach Administratorrechten.",
                "TC se ejecuta como administrador: la instalación pedirá permisos de administrador.",
                "TC běží jako správce: instalace si vyžádá oprávnění správce.",
                "TC è in esecuzione come amministratore: l'installazione chiederà i diritti di amministratore.",
                "TC draait als administrator: installaties vragen om beheerdersrechten.",
                "TC beží ako správca: inštalácia si vyžiada oprávnenia správcu." },
            ["TcWarnIni"]    = new[] { "wincmd.ini not found: installed plugins can't be detected.",
                "wincmd.ini не найден: установленные плагины не определить.",
                "Nie znaleziono wincmd.ini: nie można wykryć zainstalowanych wtyczek.",
                "wincmd.ini introuvable : impossible de détecter les plugins installés.",
                "wincmd.ini nicht gefunden: Installierte Plugins können nicht erkannt werden.",
                "No se encontró wincmd.ini: no se pueden detectar los plugins instalados.",
                "Soubor wincmd.ini nebyl nalezen: nainstalované pluginy nelze zjistit.",
                "wincmd.ini non trovato: impossibile rilevare i plugin installati.",
                "wincmd.ini niet gevonden: geïnstalleerde plugins kunnen niet worden gedetecteerd.",
                "Súbor wincmd.ini sa nenašiel: nainštalované pluginy nie je možné zistiť." },

            // How long ago the catalogue was last refreshed.
            ["CatalogUpdated"] = new[] { "Catalog updated {0}", "Каталог обновлён {0}", "Katalog zaktualizowano {0}",
                "Catalogue mis à jour {0}", "Katalog {0} aktualisiert", "Catálogo actualizado {0}",
                "Katalog aktualizován {0}", "Catalogo aggiornato {0}", "Catalogus {0} bijgewerkt", "Katalóg aktualizovaný {0}" },
            ["Ago"]          = new[] { "{0} ago", "{0} назад", "{0} temu", "il y a {0}", "vor {0}", "hace {0}",
                "před {0}", "{0} fa", "{0} geleden", "pred {0}" },
            ["JustNow"]      = new[] { "just now", "только что", "przed chwilą", "à l'instant", "gerade eben",
                "ahora mismo", "právě teď", "proprio ora", "zojuist", "práve teraz" },
            // Counted units: forms separated by |, chosen by Plural.
            ["UnitMinute"]   = new[] { "minute|minutes", "минуту|минуты|минут", "minutę|minuty|minut",
                "minute|minutes", "Minute|Minuten", "minuto|minutos", "minutou|minutami|minutami",
                "minuto|minuti", "minuut|minuten", "minútou|minútami|minútami" },
            ["UnitHour"]     = new[] { "hour|hours", "час|часа|часов", "godzinę|godziny|godzin",
                "heure|heures", "Stunde|Stunden", "hora|horas", "hodinou|hodinami|hodinami",
                "ora|ore", "uur|uur", "hodinou|hodinami|hodinami" },
            ["UnitDay"]      = new[] { "day|days", "день|дня|дней", "dzień|dni|dni", "jour|jours",
                "Tag|Tagen", "día|días", "dnem|dny|dny", "giorno|giorni", "dag|dagen", "dňom|dňami|dňami" },
            ["CatalogOffline"] = new[] { "Offline: showing the saved catalog",
                "Нет связи: показан сохранённый каталог", "Brak połączenia: wyświetlany jest zapisany katalog",
                "Hors ligne : affichage du catalogue enregistré", "Offline: gespeicherter Katalog wird angezeigt",
                "Sin conexión: se muestra el catálogo guardado", "Offline: zobrazen uložený katalog",
                "Offline: viene mostrato il catalogo salvato", "Offline: de opgeslagen catalogus wordt getoond",
                "Offline: zobrazený je uložený katalóg" },
            ["CatalogFile"]  = new[] { "Catalog: {0}", "Каталог: {0}", "Katalog: {0}", "Catalogue : {0}",
                "Katalog: {0}", "Catálogo: {0}", "Katalog: {0}", "Catalogo: {0}", "Catalogus: {0}",
                "Katalóg: {0}" },

            ["LoadingCatalog"] = new[] { "Loading catalog…", "Загрузка каталога…", "Wczytywanie katalogu…",
                "Chargement du catalogue…", "Katalog wird geladen…", "Cargando catálogo…",
                "Načítání katalogu…", "Caricamento del catalogo…", "Catalogus laden…", "Načítava sa katalóg…" },
            ["CatalogError"] = new[] { "Couldn't load the plugin catalog from totalcmd.net.",
                "Не удалось загрузить каталог плагинов с totalcmd.net.",
                "Nie udało się wczytać katalogu wtyczek z totalcmd.net.",
                "Impossible de charger le catalogue de plugins depuis totalcmd.net.",
                "Der Plugin-Katalog konnte nicht von totalcmd.net geladen werden.",
                "No se pudo cargar el catálogo de plugins de totalcmd.net.",
                "Katalog pluginů se nepodařilo načíst z totalcmd.net.",
                "Impossibile caricare il catalogo dei plugin da totalcmd.net.",
                "Kan de plugincatalogus niet laden van totalcmd.net.",
                "Katalóg pluginov sa nepodarilo načítať z totalcmd.net." },
            ["CatalogLoadFailed"] = new[] { "The catalog couldn't be loaded.", "Каталог не загрузился.",
                "Nie udało się wczytać katalogu.", "Le catalogue n'a pas pu être chargé.",
                "Der Katalog konnte nicht geladen werden.", "No se pudo cargar el catálogo.",
                "Katalog se nepodařilo načíst.", "Impossibile caricare il catalogo.",
                "De catalogus kon niet worden geladen.", "Katalóg sa nepodarilo načítať." },
            ["CheckConnection"] = new[] { "Check your internet connection and try again.",
                "Проверьте подключение к интернету и попробуйте ещё раз.",
                "Sprawdź połączenie z internetem i spróbuj ponownie.",
                "Vérifiez votre connexion Internet et réessayez.",
                "Prüfen Sie Ihre Internetverbindung und versuchen Sie es erneut.",
                "Comprueba tu conexión a internet e inténtalo de nuevo.",
                "Zkontrolujte připojení k internetu a zkuste to znovu.",
                "Controlla la connessione a internet e riprova.",
                "Controleer je internetverbinding en probeer het opnieuw.",
                "Skontrolujte pripojenie k internetu a skúste to znova." },
            ["Retry"]        = new[] { "Retry", "Повторить", "Spróbuj ponownie", "Réessayer", "Erneut versuchen",
                "Reintentar", "Zkusit znovu", "Riprova", "Opnieuw proberen", "Skúsiť znova" },
            ["EmptyUpdates"] = new[] { "All your plugins are up to date.", "Все ваши плагины обновлены.",
                "Wszystkie Twoje wtyczki są aktualne.", "Tous vos plugins sont à jour.",
                "Alle Ihre Plugins sind aktuell.", "Todos tus plugins están actualizados.",
                "Všechny vaše pluginy jsou aktuální.", "Tutti i tuoi plugin sono aggiornati.",
                "Al je plugins zijn up-to-date.", "Všetky vaše pluginy sú aktuálne." },
            ["EmptyInstalled"] = new[] { "No plugins were found in your Total Commander.",
                "В вашем Total Commander не найдено плагинов.",
                "W Twoim Total Commanderze nie znaleziono wtyczek.",
                "Aucun plugin n'a été trouvé dans votre Total Commander.",
                "In Ihrem Total Commander wurden keine Plugins gefunden.",
                "No se encontraron plugins en tu Total Commander.",
                "Ve vašem Total Commanderu nebyly nalezeny žádné pluginy.",
                "Nessun plugin trovato nel tuo Total Commander.",
                "Er zijn geen plugins gevonden in je Total Commander.",
                "Vo vašom Total Commanderi sa nenašli žiadne pluginy." },

            ["NotInCatalog"] = new[] { "Not in the totalcmd.net catalog", "Нет в каталоге totalcmd.net",
                "Brak w katalogu totalcmd.net", "Absent du catalogue totalcmd.net",
                "Nicht im Katalog von totalcmd.net", "No está en el catálogo de totalcmd.net",
                "Není v katalogu totalcmd.net", "Non presente nel catalogo di totalcmd.net",
                "Niet in de catalogus van totalcmd.net", "Nie je v katalógu totalcmd.net" },
            ["RegisteredInTc"] = new[] { "Registered in Total Commander", "Зарегистрирован в Total Commander",
                "Zarejestrowana w Total Commanderze", "Enregistré dans Total Commander",
                "In Total Commander registriert", "Registrado en Total Commander",
                "Zaregistrován v Total Commanderu", "Registrato in Total Commander",
                "Geregistreerd in Total Commander", "Zaregistrovaný v Total Commanderi" },
            // Details for a registered plugin the catalogue doesn't describe: once when the
            // catalogue couldn't be loaded, once when the plugin isn't in it.
            ["LocalDetailsNoCatalog"] = new[] {
                "The plugin catalog couldn't be loaded, so the manager can't show this plugin's description or check it for updates.\n\nFile: {0}",
                "Не удалось загрузить каталог плагинов, поэтому менеджер не может показать описание этого плагина и проверить обновления.\n\nФайл: {0}",
                "Nie udało się wczytać katalogu wtyczek, więc menedżer nie może pokazać opisu tej wtyczki ani sprawdzić aktualizacji.\n\nPlik: {0}",
                "Le catalogue des plugins n'a pas pu être chargé : le gestionnaire ne peut ni afficher la description de ce plugin ni rechercher ses mises à jour.\n\nFichier : {0}",
                "Der Plugin-Katalog konnte nicht geladen werden. Der Manager kann daher weder die Beschreibung dieses Plugins zeigen noch nach Updates suchen.\n\nDatei: {0}",
                "No se pudo cargar el catálogo de plugins, así que el gestor no puede mostrar la descripción de este plugin ni buscar actualizaciones.\n\nArchivo: {0}",
                "Katalog pluginů se nepodařilo načíst, takže správce nemůže zobrazit popis tohoto pluginu ani hledat aktualizace.\n\nSoubor: {0}",
                "Non è stato possibile caricare il catalogo dei plugin, quindi il gestore non può mostrare la descrizione di questo plugin né cercare aggiornamenti.\n\nFile: {0}",
                "De plugincatalogus kon niet worden geladen. Daarom kan Pluginbeheer de beschrijving van deze plugin niet tonen en niet op updates controleren.\n\nBestand: {0}",
                "Katalóg pluginov sa nepodarilo načítať, takže správca nemôže zobraziť popis tohto pluginu ani hľadať aktualizácie.\n\nSúbor: {0}" },
            ["LocalDetails"] = new[] { "This plugin is registered in your Total Commander but isn't in the totalcmd.net catalog, so the manager can't show its description or check it for updates.\n\nFile: {0}",
                "Этот плагин зарегистрирован в вашем Total Commander, но его нет в каталоге totalcmd.net, поэтому менеджер не может показать его описание и проверить обновления.\n\nФайл: {0}",
                "Ta wtyczka jest zarejestrowana w Twoim Total Commanderze, ale nie ma jej w katalogu totalcmd.net, więc menedżer nie może pokazać jej opisu ani sprawdzić aktualizacji.\n\nPlik: {0}",
                "Ce plugin est enregistré dans votre Total Commander, mais il n'est pas dans le catalogue totalcmd.net : le gestionnaire ne peut ni afficher sa description ni rechercher ses mises à jour.\n\nFichier : {0}",
                "Dieses Plugin ist in Ihrem Total Commander registriert, steht aber nicht im Katalog von totalcmd.net. Der Manager kann daher weder seine Beschreibung zeigen noch nach Updates suchen.\n\nDatei: {0}",
                "Este plugin está registrado en tu Total Commander, pero no está en el catálogo de totalcmd.net, así que el gestor no puede mostrar su descripción ni buscar actualizaciones.\n\nArchivo: {0}",
                "Tento plugin je zaregistrován ve vašem Total Commanderu, ale není v katalogu totalcmd.net, takže správce nemůže zobrazit jeho popis ani hledat aktualizace.\n\nSoubor: {0}",
                "Questo plugin è registrato nel tuo Total Commander, ma non è nel catalogo di totalcmd.net, quindi il gestore non può mostrarne la descrizione né cercare aggiornamenti.\n\nFile: {0}",
                "Deze plugin is geregistreerd in je Total Commander, maar staat niet in de catalogus van totalcmd.net. Daarom kan Pluginbeheer geen beschrijving tonen en niet op updates controleren.\n\nBestand: {0}",
                "Tento plugin je zaregistrovaný vo vašom Total Commanderi, ale nie je v katalógu totalcmd.net, takže správca nemôže zobraziť jeho popis ani hľadať aktualizácie.\n\nSúbor: {0}" },
            ["EmptyRecommended"] = new[] { "No recommended plugins yet.", "Рекомендуемых плагинов пока нет.",
                "Nie ma jeszcze polecanych wtyczek.", "Aucun plugin recommandé pour l'instant.",
                "Noch keine empfohlenen Plugins.", "Todavía no hay plugins recomendados.",
                "Zatím žádné doporučené pluginy.", "Ancora nessun plugin consigliato.",
                "Nog geen aanbevolen plugins.", "Zatiaľ žiadne odporúčané pluginy." },
            ["EmptySearch"]  = new[] { "Nothing matches your search.", "Ничего не найдено.", "Nic nie znaleziono.",
                "Aucun résultat.", "Keine Treffer.", "No hay resultados.", "Nic nenalezeno.",
                "Nessun risultato.", "Geen resultaten.", "Nič sa nenašlo." },

            // 3. Tile buttons ==================================================
            ["BtnCancel"]    = new[] { "Cancel", "Отмена", "Anuluj", "Annuler", "Abbrechen", "Cancelar", "Zrušit",
                "Annulla", "Annuleren", "Zrušiť" },
            ["BtnUpdate"]    = new[] { "Update", "Обновить", "Aktualizuj", "Mettre à jour", "Aktualisieren",
                "Actualizar", "Aktualizovat", "Aggiorna", "Bijwerken", "Aktualizovať" },
            ["BtnInstalled"] = new[] { "Installed", "Установлен", "Zainstalowana", "Installé",
                "Installiert", "Instalado", "Nainstalováno", "Installato", "Geïnstalleerd", "Nainštalované" },
            ["BtnOpenOnSite"]= new[] { "Open on site", "Открыть на сайте", "Otwórz na stronie",
                "Ouvrir sur le site", "Auf der Website öffnen", "Abrir en el sitio", "Otevřít na webu",
                "Apri sul sito", "Openen op de site", "Otvoriť na webe" },
            ["BtnDownload"]  = new[] { "Download", "Скачать", "Pobierz", "Télécharger", "Herunterladen",
                "Descargar", "Stáhnout", "Scarica", "Downloaden", "Stiahnuť" },
            ["BtnInstall"]    = new[] { "Install", "Установить", "Zainstaluj", "Installer", "Installieren",
                "Instalar", "Instalovat", "Installa", "Installeren", "Inštalovať" },
            ["StateUpdate"]   = new[] { "Update available · installed {0}", "Есть обновление · установлена {0}",
                "Dostępna aktualizacja · zainstalowana {0}", "Mise à jour disponible · installé {0}",
                "Update verfügbar · installiert {0}", "Actualización disponible · instalado {0}",
                "Dostupná aktualizace · nainstalováno {0}", "Aggiornamento disponibile · installato {0}",
                "Update beschikbaar · geïnstalleerd {0}", "Dostupná aktualizácia · nainštalované {0}" },
            ["StateInstalledV"]    = new[] { "Installed · {0}", "Установлен · {0}", "Zainstalowana · {0}",
                "Installé · {0}", "Installiert · {0}", "Instalado · {0}", "Nainstalováno · {0}",
                "Installato · {0}", "Geïnstalleerd · {0}", "Nainštalované · {0}" },
            ["StateInstalled"]     = new[] { "Installed", "Установлен", "Zainstalowana", "Installé",
                "Installiert", "Instalado", "Nainstalováno", "Installato", "Geïnstalleerd", "Nainštalované" },
            ["NotAvail64"]   = new[] { "Not available for x64 version", "Нет версии для x64", "Brak wersji x64",
                "Pas de version x64", "Keine x64-Version", "No hay versión x64", "Verze x64 není k dispozici",
                "Nessuna versione x64", "Geen x64-versie", "Verzia x64 nie je k dispozícii" },
            ["NotAvail32"]   = new[] { "Not available for x32 version", "Нет версии для x32", "Brak wersji x32",
                "Pas de version x32", "Keine x32-Version", "No hay versión x32", "Verze x32 není k dispozici",
                "Nessuna versione x32", "Geen x32-versie", "Verzia x32 nie je k dispozícii" },

            ["DetVersion"]   = new[] { "Version", "Версия", "Wersja", "Version", "Version", "Versión",
                "Verze", "Versione", "Versie", "Verzia" },
            ["DetUpdated"]   = new[] { "Updated", "Обновлён", "Zaktualizowano", "Mis à jour", "Aktualisiert",
                "Actualizado", "Aktualizováno", "Aggiornato", "Bijgewerkt", "Aktualizované" },
            ["DetInstalled"] = new[] { "Installed", "Установлен", "Zainstalowano", "Installé", "Installiert",
                "Instalado", "Nainstalováno", "Installato", "Geïnstalleerd", "Nainštalované" },
            ["DetLicense"]   = new[] { "License", "Лицензия", "Licencja", "Licence", "Lizenz", "Licencia",
                "Licence", "Licenza", "Licentie", "Licencia" },
            ["DetDescription"]= new[] { "Description", "Описание", "Opis", "Description", "Beschreibung",
                "Descripción", "Popis", "Descrizione", "Beschrijving", "Popis" },
            ["DetWhatsNew"]  = new[] { "What's new", "Что нового", "Co nowego", "Nouveautés", "Neuigkeiten",
                "Novedades", "Co je nového", "Novità", "Wat is er nieuw", "Čo je nové" },
            ["ByAuthor"]     = new[] { " · by {0}", " · автор: {0}", " · autor: {0}", " · par {0}", " · von {0}",
                " · de {0}", " · autor: {0}", " · di {0}", " · door {0}", " · autor: {0}" },
            ["Loading"]      = new[] { "Loading…", "Загрузка…", "Wczytywanie…", "Chargement…",
                "Wird geladen…", "Cargando…", "Načítání…", "Caricamento…", "Laden…", "Načítava sa…" },
            ["NoDescription"]= new[] { "No description.", "Описания нет.", "Brak opisu.", "Aucune description.",
                "Keine Beschreibung.", "Sin descripción.", "Bez popisu.", "Nessuna descrizione.",
                "Geen beschrijving.", "Bez popisu." },
            ["DescriptionError"] = new[] { "Couldn't load the description: {0}",
                "Не удалось загрузить описание: {0}", "Nie udało się wczytać opisu: {0}",
                "Impossible de charger la description : {0}", "Die Beschreibung konnte nicht geladen werden: {0}",
                "No se pudo cargar la descripción: {0}", "Popis se nepodařilo načíst: {0}",
                "Impossibile caricare la descrizione: {0}", "Kan de beschrijving niet laden: {0}",
                "Popis sa nepodarilo načítať: {0}" },

            // 7. Profile (TC directory) ========================================
            ["TcNotFoundBox"] = new[] { "Total Commander wasn't found on this computer.",
                "Total Commander на этом компьютере не найден.",
                "Na tym komputerze nie znaleziono Total Commandera.",
                "Total Commander est introuvable sur cet ordinateur.",
                "Total Commander wurde auf diesem Computer nicht gefunden.",
                "No se encontró Total Commander en este equipo.",
                "Total Commander nebyl na tomto počítači nalezen.",
                "Total Commander non è stato trovato su questo computer.",
                "Total Commander is niet gevonden op deze computer.",
                "Total Commander sa na tomto počítači nenašiel." },

            // 8. Download ======================================================
            ["Downloading"]  = new[] { "Downloading…", "Скачивание…", "Pobieranie…", "Téléchargement…",
                "Wird heruntergeladen…", "Descargando…", "Stahování…", "Download in corso…", "Downloaden…",
                "Sťahuje sa…" },
            ["DownloadingP"] = new[] { "Downloading… {0:P0}", "Скачивание… {0:P0}", "Pobieranie… {0:P0}",
                "Téléchargement… {0:P0}", "Wird heruntergeladen… {0:P0}", "Descargando… {0:P0}",
                "Stahování… {0:P0}", "Download in corso… {0:P0}", "Downloaden… {0:P0}",
                "Sťahuje sa… {0:P0}" },
            ["LinkIsPage"]   = new[] { "The download link points to a web page.", "Ссылка для скачивания ведёт на веб-страницу.",
                "Link do pobrania prowadzi do strony internetowej.", "Le lien de téléchargement mène à une page web.",
                "Der Download-Link führt zu einer Webseite.", "El enlace de descarga lleva a una página web.",
                "Odkaz ke stažení vede na webovou stránku.", "Il link di download porta a una pagina web.",
                "De downloadlink verwijst naar een webpagina.", "Odkaz na stiahnutie vedie na webovú stránku." },

            ["UpdateAvailable"] = new[] { "Update available", "Есть обновление", "Dostępna aktualizacja",
                "Mise à jour disponible", "Update verfügbar", "Actualización disponible",
                "K dispozici aktualizace", "Aggiornamento disponibile", "Update beschikbaar",
                "K dispozícii aktualizácia" },
            ["DownloadedNotInstalled"] = new[] { "Downloaded {0} · not installed", "Скачана {0} · не установлена",
                "Pobrano {0} · nie zainstalowano", "{0} téléchargé · non installé",
                "{0} heruntergeladen · nicht installiert", "{0} descargado · no instalado",
                "Staženo {0} · nenainstalováno", "{0} scaricato · non installato",
                "{0} gedownload · niet geïnstalleerd", "Stiahnuté {0} · nenainštalované" },
            ["DownloadedUtil"] = new[] { "Downloaded {0}", "Скачана {0}", "Pobrano {0}", "{0} téléchargé",
                "{0} heruntergeladen", "{0} descargado", "Staženo {0}", "{0} scaricato",
                "{0} gedownload", "Stiahnuté {0}" },
            ["ShowInFolder"] = new[] { "Show in folder", "Показать в папке", "Pokaż w folderze",
                "Afficher dans le dossier", "Im Ordner anzeigen", "Mostrar en la carpeta",
                "Zobrazit ve složce", "Mostra nella cartella", "In map weergeven", "Zobraziť v priečinku" },
            ["SavedTo"]      = new[] { "Saved to {0}.", "Сохранено в {0}.", "Zapisano w {0}.", "Enregistré dans {0}.",
                "Gespeichert in {0}.", "Guardado en {0}.", "Uloženo do {0}.", "Salvato in {0}.",
                "Opgeslagen in {0}.", "Uložené do {0}." },
            ["SavedManual"]  = new[] { "Saved to {0} ({1}). Install it manually.",
                "Сохранено в {0} ({1}). Установите вручную.", "Zapisano w {0} ({1}). Zainstaluj ręcznie.",
                "Enregistré dans {0} ({1}). Installez-le manuellement.",
                "Gespeichert in {0} ({1}). Bitte manuell installieren.", "Guardado en {0} ({1}). Instálalo manualmente.",
                "Uloženo do {0} ({1}). Nainstalujte ručně.", "Salvato in {0} ({1}). Installalo manualmente.",
                "Opgeslagen in {0} ({1}). Installeer het handmatig.", "Uložené do {0} ({1}). Nainštalujte ho ručne." },
            ["DownloadsFolder"] = new[] { "Downloads", "Загрузки", "Pobrane", "Téléchargements", "Downloads",
                "Descargas", "Stažené soubory", "Download", "Downloads", "Stiahnuté súbory" },

            // Install outcome ==================================================
            ["SameFile"]     = new[] { "Already up to date: the new package has the same plugin file.",
                "Уже актуально: в новом пакете тот же файл плагина.",
                "Już aktualna: nowy pakiet zawiera ten sam plik wtyczki.",
                "Déjà à jour : le nouveau paquet contient le même fichier de plugin.",
                "Bereits aktuell: Das neue Paket enthält dieselbe Plugin-Datei.",
                "Ya está actualizado: el nuevo paquete contiene el mismo archivo del plugin.",
                "Již aktuální: nový balíček obsahuje stejný soubor pluginu.",
                "Già aggiornato: il nuovo pacchetto contiene lo stesso file del plugin.",
                "Al up-to-date: het nieuwe pakket bevat hetzelfde pluginbestand.",
                "Už aktuálne: nový balík obsahuje rovnaký súbor pluginu." },
            ["ConfirmInTc"]  = new[] { "Confirm the installation in Total Commander…", "Подтвердите установку в Total Commander…",
                "Potwierdź instalację w Total Commanderze…", "Confirmez l'installation dans Total Commander…",
                "Bestätigen Sie die Installation in Total Commander…", "Confirma la instalación en Total Commander…",
                "Potvrďte instalaci v Total Commanderu…", "Conferma l'installazione in Total Commander…",
                "Bevestig de installatie in Total Commander…", "Potvrďte inštaláciu v Total Commanderi…" },
            ["Cancelled"]    = new[] { "Cancelled.", "Отменено.", "Anulowano.", "Annulé.", "Abgebrochen.",
                "Cancelado.", "Zrušeno.", "Annullato.", "Geannuleerd.", "Zrušené." },
            ["TcFolderNotShown"] = new[] { "it didn't open the download folder, so the install wasn't started. Try again.",
                "он не открыл папку загрузки, поэтому установка не начата. Попробуйте ещё раз.",
                "nie otworzył folderu pobierania, więc instalacja nie została rozpoczęta. Spróbuj ponownie.",
                "il n'a pas ouvert le dossier de téléchargement, l'installation n'a donc pas démarré. Réessayez.",
                "er hat den Download-Ordner nicht geöffnet, daher wurde die Installation nicht gestartet. Bitte erneut versuchen.",
                "no abrió la carpeta de descarga, así que la instalación no se inició. Inténtalo de nuevo.",
                "neotevřel složku stahování, takže instalace nezačala. Zkuste to znovu.",
                "non ha aperto la cartella di download, quindi l'installazione non è iniziata. Riprova.",
                "de downloadmap werd niet geopend, dus de installatie is niet gestart. Probeer het opnieuw.",
                "neotvoril priečinok sťahovania, takže inštalácia sa nezačala. Skúste to znova." },
            ["TcContactFailed"] = new[] { "Couldn't contact Total Commander: {0}", "Не удалось связаться с Total Commander: {0}",
                "Nie udało się połączyć z Total Commanderem: {0}", "Impossible de communiquer avec Total Commander : {0}",
                "Keine Verbindung zu Total Commander: {0}", "No se pudo contactar con Total Commander: {0}",
                "Nepodařilo se spojit s Total Commanderem: {0}", "Impossibile comunicare con Total Commander: {0}",
                "Kan geen verbinding maken met Total Commander: {0}", "Nepodarilo sa spojiť s Total Commanderom: {0}" },
            ["NotInstalledClosed"] = new[] { "Not installed: Total Commander was closed before it registered the plugin.",
                "Не установлено: Total Commander закрыли до того, как он зарегистрировал плагин.",
                "Nie zainstalowano: Total Commander został zamknięty, zanim zarejestrował wtyczkę.",
                "Non installé : Total Commander a été fermé avant d'enregistrer le plugin.",
                "Nicht installiert: Total Commander wurde geschlossen, bevor er das Plugin registriert hat.",
                "No instalado: Total Commander se cerró antes de registrar el plugin.",
                "Nenainstalováno: Total Commander byl zavřen dříve, než plugin zaregistroval.",
                "Non installato: Total Commander è stato chiuso prima di registrare il plugin.",
                "Niet geïnstalleerd: Total Commander werd gesloten voordat de plugin was geregistreerd.",
                "Nenainštalované: Total Commander bol zatvorený skôr, než plugin zaregistroval." },
            ["NotInstalledTimeout"] = new[] { "Not installed: Total Commander didn't register the plugin (declined or failed).",
                "Не установлено: Total Commander не зарегистрировал плагин (отказ или ошибка).",
                "Nie zainstalowano: Total Commander nie zarejestrował wtyczki (odmowa lub błąd).",
                "Non installé : Total Commander n'a pas enregistré le plugin (refus ou erreur).",
                "Nicht installiert: Total Commander hat das Plugin nicht registriert (abgelehnt oder fehlgeschlagen).",
                "No instalado: Total Commander no registró el plugin (rechazado o con error).",
                "Nenainstalováno: Total Commander plugin nezaregistroval (odmítnuto nebo chyba).",
                "Non installato: Total Commander non ha registrato il plugin (rifiutato o errore).",
                "Niet geïnstalleerd: Total Commander heeft de plugin niet geregistreerd (geweigerd of mislukt).",
                "Nenainštalované: Total Commander plugin nezaregistroval (odmietnuté alebo chyba)." },
            ["DoneUpdated"]  = new[] { "Updated.", "Обновлено.", "Zaktualizowano.", "Mis à jour.", "Aktualisiert.",
                "Actualizado.", "Aktualizováno.", "Aggiornato.", "Bijgewerkt.", "Aktualizované." },
            ["DoneInstalled"]= new[] { "Installed.", "Установлено.", "Zainstalowano.", "Installé.", "Installiert.",
                "Instalado.", "Nainstalováno.", "Installato.", "Geïnstalleerd.", "Nainštalované." },
            ["SettingsKept"] = new[] { "Your settings were kept: {0} (the new default is saved as .new).",
                "Ваши настройки сохранены: {0} (новый вариант по умолчанию сохранён как .new).",
                "Twoje ustawienia zostały zachowane: {0} (nowa wersja domyślna zapisana jako .new).",
                "Vos réglages ont été conservés : {0} (la nouvelle version par défaut est enregistrée en .new).",
                "Ihre Einstellungen wurden beibehalten: {0} (die neue Standardversion ist als .new gespeichert).",
                "Se conservó tu configuración: {0} (la nueva versión predeterminada se guardó como .new).",
                "Vaše nastavení bylo zachováno: {0} (nová výchozí verze je uložena jako .new).",
                "Le tue impostazioni sono state mantenute: {0} (la nuova versione predefinita è salvata come .new).",
                "Je instellingen zijn bewaard: {0} (de nieuwe standaardversie is opgeslagen als .new).",
                "Vaše nastavenia boli zachované: {0} (nová predvolená verzia je uložená ako .new)." },
            ["SettingsNotRestored"] = new[] { "Couldn't put back your settings ({0}); your copy is in {1}.",
                "Не удалось вернуть ваши настройки ({0}); ваша копия в {1}.",
                "Nie udało się przywrócić ustawień ({0}); Twoja kopia jest w {1}.",
                "Impossible de remettre vos réglages ({0}) ; votre copie est dans {1}.",
                "Ihre Einstellungen ({0}) konnten nicht zurückgeschrieben werden; Ihre Kopie liegt in {1}.",
                "No se pudo restaurar tu configuración ({0}); tu copia está en {1}.",
                "Nastavení ({0}) se nepodařilo vrátit; vaše kopie je v {1}.",
                "Impossibile ripristinare le impostazioni ({0}); la tua copia è in {1}.",
                "Je instellingen ({0}) konden niet worden teruggezet; je kopie staat in {1}.",
                "Nastavenia ({0}) sa nepodarilo vrátiť; vaša kópia je v {1}." },
            ["Failed"]       = new[] { "Failed: {0}", "Ошибка: {0}", "Błąd: {0}", "Échec : {0}", "Fehler: {0}",
                "Error: {0}", "Chyba: {0}", "Errore: {0}", "Mislukt: {0}", "Chyba: {0}" },
            ["ChecksumMismatch"] = new[] { "The downloaded file doesn't match the catalog checksum. It may have been changed on the author's site.",
                "Скачанный файл не совпадает с контрольной суммой из каталога. Возможно, его изменили на сайте автора.",
                "Pobrany plik nie zgadza się z sumą kontrolną z katalogu. Mógł zostać zmieniony na stronie autora.",
                "Le fichier téléchargé ne correspond pas à la somme de contrôle du catalogue. Il a peut-être été modifié sur le site de l'auteur.",
                "Die heruntergeladene Datei stimmt nicht mit der Prüfsumme im Katalog überein. Sie wurde möglicherweise auf der Website des Autors geändert.",
                "El archivo descargado no coincide con la suma de comprobación del catálogo. Puede que se haya modificado en el sitio del autor.",
                "Stažený soubor neodpovídá kontrolnímu součtu z katalogu. Možná byl změněn na webu autora.",
                "Il file scaricato non corrisponde al checksum del catalogo. Potrebbe essere stato modificato sul sito dell'autore.",
                "Het gedownloade bestand komt niet overeen met de controlesom in de catalogus. Mogelijk is het gewijzigd op de site van de auteur.",
                "Stiahnutý súbor nezodpovedá kontrolnému súčtu z katalógu. Možno bol zmenený na webe autora." },

            // Archive problems =================================================
            ["ProbFormat"]   = new[] { "Archive format: {0}", "Формат архива: {0}", "Format archiwum: {0}",
                "Format d'archive : {0}", "Archivformat: {0}", "Formato de archivo: {0}", "Formát archivu: {0}",
                "Formato dell'archivio: {0}", "Archiefformaat: {0}", "Formát archívu: {0}" },
            ["ProbNoInf"]    = new[] { "No pluginst.inf at the archive root", "В корне архива нет pluginst.inf",
                "Brak pluginst.inf w katalogu głównym archiwum", "Pas de pluginst.inf à la racine de l'archive",
                "Keine pluginst.inf im Stammverzeichnis des Archivs", "No hay pluginst.inf en la raíz del archivo",
                "V kořeni archivu chybí pluginst.inf", "Nessun pluginst.inf nella radice dell'archivio",
                "Geen pluginst.inf in de hoofdmap van het archief", "V koreni archívu chýba pluginst.inf" },
            ["ProbNoFile"]   = new[] { "pluginst.inf has no file= entry", "В pluginst.inf нет строки file=",
                "pluginst.inf nie zawiera wpisu file=", "pluginst.inf ne contient pas d'entrée file=",
                "pluginst.inf enthält keinen Eintrag file=", "pluginst.inf no tiene la entrada file=",
                "pluginst.inf neobsahuje položku file=", "pluginst.inf non contiene la voce file=",
                "pluginst.inf bevat geen regel file=", "pluginst.inf neobsahuje položku file=" },
            ["ProbNo64"]     = new[] { "No 64-bit plugin file in the archive", "В архиве нет 64-битного файла плагина",
                "Brak 64-bitowego pliku wtyczki w archiwum", "Pas de fichier de plugin 64 bits dans l'archive",
                "Keine 64-Bit-Plugin-Datei im Archiv", "No hay archivo de plugin de 64 bits en el archivo",
                "V archivu chybí 64bitový soubor pluginu", "Nessun file del plugin a 64 bit nell'archivio",
                "Geen 64-bits pluginbestand in het archief", "V archíve chýba 64-bitový súbor pluginu" },
            ["ProbNo32"]     = new[] { "No 32-bit plugin file in the archive", "В архиве нет 32-битного файла плагина",
                "Brak 32-bitowego pliku wtyczki w archiwum", "Pas de fichier de plugin 32 bits dans l'archive",
                "Keine 32-Bit-Plugin-Datei im Archiv", "No hay archivo de plugin de 32 bits en el archivo",
                "V archivu chybí 32bitový soubor pluginu", "Nessun file del plugin a 32 bit nell'archivio",
                "Geen 32-bits pluginbestand in het archief", "V archíve chýba 32-bitový súbor pluginu" },
            ["ProbDamaged"]  = new[] { "Damaged archive", "Повреждённый архив", "Uszkodzone archiwum",
                "Archive endommagée", "Beschädigtes Archiv", "Archivo dañado", "Poškozený archiv",
                "Archivio danneggiato", "Beschadigd archief", "Poškodený archív" },
            ["ProbNoUnrar"]  = new[] { "Can't read the RAR archive: no {0} in the Total Commander folder",
                "Не удаётся прочитать RAR-архив: в папке Total Commander нет {0}",
                "Nie można odczytać archiwum RAR: brak {0} w folderze Total Commandera",
                "Impossible de lire l'archive RAR : {0} absent du dossier de Total Commander",
                "RAR-Archiv kann nicht gelesen werden: {0} fehlt im Total-Commander-Ordner",
                "No se puede leer el archivo RAR: falta {0} en la carpeta de Total Commander",
                "Archiv RAR nelze přečíst: ve složce Total Commanderu chybí {0}",
                "Impossibile leggere l'archivio RAR: manca {0} nella cartella di Total Commander",
                "Kan het RAR-archief niet lezen: {0} ontbreekt in de map van Total Commander",
                "Archív RAR nemožno prečítať: v priečinku Total Commandera chýba {0}" },

            // Updating the manager itself ======================================
            ["AppUpdateAvail"] = new[] { "Version {0} is available.", "Доступна версия {0}.", "Dostępna jest wersja {0}.",
                "La version {0} est disponible.", "Version {0} ist verfügbar.", "La versión {0} está disponible.",
                "Je k dispozici verze {0}.", "È disponibile la versione {0}.", "Versie {0} is beschikbaar.",
                "K dispozícii je verzia {0}." },
            ["UpdateAndRestart"] = new[] { "Update and restart", "Обновить и перезапустить", "Aktualizuj i uruchom ponownie",
                "Mettre à jour et redémarrer", "Aktualisieren und neu starten", "Actualizar y reiniciar",
                "Aktualizovat a restartovat", "Aggiorna e riavvia", "Bijwerken en herstarten", "Aktualizovať a reštartovať" },
            ["Restarting"]   = new[] { "Restarting…", "Перезапуск…", "Ponowne uruchamianie…", "Redémarrage…",
                "Neustart…", "Reiniciando…", "Restartování…", "Riavvio…", "Herstarten…", "Reštartuje sa…" },
            ["SelfUpdateAdmin"] = new[] { "Cancelled: updating this folder needs administrator rights.",
                "Отменено: для обновления этой папки нужны права администратора.",
                "Anulowano: aktualizacja tego folderu wymaga uprawnień administratora.",
                "Annulé : la mise à jour de ce dossier nécessite les droits d'administrateur.",
                "Abgebrochen: Für die Aktualisierung dieses Ordners sind Administratorrechte nötig.",
                "Cancelado: actualizar esta carpeta requiere permisos de administrador.",
                "Zrušeno: aktualizace této složky vyžaduje oprávnění správce.",
                "Annullato: l'aggiornamento di questa cartella richiede i diritti di amministratore.",
                "Geannuleerd: voor het bijwerken van deze map zijn beheerdersrechten nodig.",
                "Zrušené: aktualizácia tohto priečinka vyžaduje oprávnenia správcu." },
            ["SelfUpdateFailed"] = new[] { "Update failed: {0}", "Обновление не удалось: {0}",
                "Aktualizacja nie powiodła się: {0}", "Échec de la mise à jour : {0}",
                "Aktualisierung fehlgeschlagen: {0}", "La actualización falló: {0}",
                "Aktualizace se nezdařila: {0}", "Aggiornamento non riuscito: {0}",
                "Bijwerken mislukt: {0}", "Aktualizácia zlyhala: {0}" },
            ["UpdateInstallFailed"] = new[] { "The update couldn't be installed: {0}", "Не удалось установить обновление: {0}",
                "Nie udało się zainstalować aktualizacji: {0}", "Impossible d'installer la mise à jour : {0}",
                "Das Update konnte nicht installiert werden: {0}", "No se pudo instalar la actualización: {0}",
                "Aktualizaci se nepodařilo nainstalovat: {0}", "Impossibile installare l'aggiornamento: {0}",
                "De update kon niet worden geïnstalleerd: {0}", "Aktualizáciu sa nepodarilo nainštalovať: {0}" },
            ["UpdNoChecksum"] = new[] { "The catalog gives no checksum for this release.",
                "В каталоге нет контрольной суммы для этой версии.",
                "Katalog nie podaje sumy kontrolnej dla tej wersji.",
                "Le catalogue ne fournit pas de somme de contrôle pour cette version.",
                "Der Katalog enthält keine Prüfsumme für diese Version.",
                "El catálogo no indica una suma de comprobación para esta versión.",
                "Katalog pro tuto verzi neuvádí kontrolní součet.",
                "Il catalogo non fornisce un checksum per questa versione.",
                "De catalogus geeft geen controlesom voor deze versie.",
                "Katalóg pre túto verziu neuvádza kontrolný súčet." },
            ["UpdChecksum"]  = new[] { "The downloaded update doesn't match the catalog checksum.",
                "Скачанное обновление не совпадает с контрольной суммой из каталога.",
                "Pobrana aktualizacja nie zgadza się z sumą kontrolną z katalogu.",
                "La mise à jour téléchargée ne correspond pas à la somme de contrôle du catalogue.",
                "Das heruntergeladene Update stimmt nicht mit der Prüfsumme im Katalog überein.",
                "La actualización descargada no coincide con la suma de comprobación del catálogo.",
                "Stažená aktualizace neodpovídá kontrolnímu součtu z katalogu.",
                "L'aggiornamento scaricato non corrisponde al checksum del catalogo.",
                "De gedownloade update komt niet overeen met de controlesom in de catalogus.",
                "Stiahnutá aktualizácia nezodpovedá kontrolnému súčtu z katalógu." },
            ["UpdHttps"]     = new[] { "Updates are only downloaded over HTTPS.", "Обновления скачиваются только по HTTPS.",
                "Aktualizacje są pobierane tylko przez HTTPS.", "Les mises à jour ne sont téléchargées qu'en HTTPS.",
                "Updates werden nur über HTTPS heruntergeladen.", "Las actualizaciones solo se descargan por HTTPS.",
                "Aktualizace se stahují pouze přes HTTPS.", "Gli aggiornamenti vengono scaricati solo tramite HTTPS.",
                "Updates worden alleen via HTTPS gedownload.", "Aktualizácie sa sťahujú iba cez HTTPS." },
            ["UpdUnsafe"]    = new[] { "The update archive contains an unsafe path.", "В архиве обновления есть небезопасный путь.",
                "Archiwum aktualizacji zawiera niebezpieczną ścieżkę.", "L'archive de mise à jour contient un chemin dangereux.",
                "Das Update-Archiv enthält einen unsicheren Pfad.", "El archivo de actualización contiene una ruta no segura.",
                "Archiv aktualizace obsahuje nebezpečnou cestu.", "L'archivio dell'aggiornamento contiene un percorso non sicuro.",
                "Het updatearchief bevat een onveilig pad.", "Archív aktualizácie obsahuje nebezpečnú cestu." },
            ["UpdNoExe"]     = new[] { "The update archive has no {0}.", "В архиве обновления нет {0}.",
                "W archiwum aktualizacji brak {0}.", "L'archive de mise à jour ne contient pas {0}.",
                "Im Update-Archiv fehlt {0}.", "El archivo de actualización no contiene {0}.",
                "V archivu aktualizace chybí {0}.", "Nell'archivio dell'aggiornamento manca {0}.",
                "Het updatearchief bevat geen {0}.", "V archíve aktualizácie chýba {0}." },
            ["UpdNotOurs"]   = new[] { "{0} in the update archive isn't the Plugin Manager.",
                "{0} в архиве обновления — не Менеджер плагинов.",
                "{0} w archiwum aktualizacji to nie Menedżer wtyczek.",
                "{0} dans l'archive de mise à jour n'est pas le Gestionnaire de plugins.",
                "{0} im Update-Archiv ist nicht der Plugin-Manager.",
                "{0} en el archivo de actualización no es el Gestor de plugins.",
                "{0} v archivu aktualizace není Správce pluginů.",
                "{0} nell'archivio dell'aggiornamento non è il Gestore dei plugin.",
                "{0} in het updatearchief is niet het Pluginbeheer.",
                "{0} v archíve aktualizácie nie je Správca pluginov." },

            ["KeepSettings"] = new[] { "Keep my plugin settings when updating",
                "Сохранять мои настройки плагинов при обновлении", "Zachowuj moje ustawienia wtyczek przy aktualizacji",
                "Conserver mes réglages des plugins lors des mises à jour",
                "Meine Plugin-Einstellungen bei Updates beibehalten",
                "Conservar mi configuración de los plugins al actualizar",
                "Při aktualizaci zachovat moje nastavení pluginů",
                "Mantieni le mie impostazioni dei plugin durante l'aggiornamento",
                "Mijn plugininstellingen bewaren bij updates",
                "Pri aktualizácii zachovať moje nastavenia pluginov" },
            ["KeepSettingsHelp"] = new[] { "Many plugins ship their settings file (for example plugin.ini) in the package, and Total Commander's installer replaces your copy with it. With this on, the settings files you changed are backed up before an update and put back afterwards; new settings from the new version are added to .ini files, and the new version's file is kept as .new. If the plugin folder needs administrator rights (for example Total Commander under Program Files), Windows asks for permission once more to put the files back.",
                "Многие плагины кладут файл настроек (например, plugin.ini) в пакет, и установщик Total Commander заменяет им вашу копию. Если включено, изменённые вами файлы настроек сохраняются перед обновлением и возвращаются после; в .ini добавляются новые настройки из новой версии, а файл новой версии сохраняется как .new. Если для папки плагина нужны права администратора (например, Total Commander в Program Files), Windows ещё раз запросит разрешение, чтобы вернуть файлы.",
                "Wiele wtyczek ma plik ustawień (np. plugin.ini) w pakiecie, a instalator Total Commandera zastępuje nim Twoją kopię. Po włączeniu zmienione przez Ciebie pliki ustawień są zapisywane przed aktualizacją i przywracane po niej; do plików .ini dodawane są nowe ustawienia z nowej wersji, a plik nowej wersji jest zachowywany jako .new. Jeśli folder wtyczki wymaga uprawnień administratora (np. Total Commander w Program Files), Windows jeszcze raz poprosi o zgodę na przywrócenie plików.",
                "Beaucoup de plugins livrent leur fichier de réglages (par exemple plugin.ini) dans le paquet, et l'installateur de Total Commander remplace votre copie par celui-ci. Si cette option est activée, les fichiers de réglages que vous avez modifiés sont sauvegardés avant une mise à jour puis remis en place ; les nouveaux réglages de la nouvelle version sont ajoutés aux fichiers .ini, et le fichier de la nouvelle version est conservé en .new. Si le dossier du plugin exige des droits d'administrateur (par exemple Total Commander dans Program Files), Windows demande une autorisation de plus pour remettre les fichiers.",
                "Viele Plugins liefern ihre Einstellungsdatei (z. B. plugin.ini) im Paket mit, und der Installer von Total Commander ersetzt damit Ihre Kopie. Ist dies aktiviert, werden die von Ihnen geänderten Einstellungsdateien vor einem Update gesichert und danach zurückgeschrieben; neue Einstellungen der neuen Version werden in .ini-Dateien ergänzt, und die Datei der neuen Version bleibt als .new erhalten. Braucht der Plugin-Ordner Administratorrechte (z. B. Total Commander unter Program Files), fragt Windows ein weiteres Mal nach der Erlaubnis, die Dateien zurückzuschreiben.",
                "Muchos plugins incluyen su archivo de configuración (por ejemplo plugin.ini) en el paquete, y el instalador de Total Commander reemplaza tu copia con él. Con esta opción, los archivos de configuración que cambiaste se guardan antes de una actualización y se restauran después; las nuevas opciones de la nueva versión se añaden a los archivos .ini, y el archivo de la nueva versión se guarda como .new. Si la carpeta del plugin requiere permisos de administrador (por ejemplo Total Commander en Program Files), Windows pedirá permiso una vez más para restaurar los archivos.",
                "Mnoho pluginů má soubor nastavení (např. plugin.ini) přímo v balíčku a instalátor Total Commanderu jím nahradí vaši kopii. Je-li tato volba zapnutá, soubory nastavení, které jste změnili, se před aktualizací zálohují a poté vrátí; do souborů .ini se přidají nová nastavení z nové verze a soubor nové verze zůstane jako .new. Pokud složka pluginu vyžaduje práva správce (např. Total Commander v Program Files), Windows ještě jednou požádá o svolení k vrácení souborů.",
                "Molti plugin includono il loro file di impostazioni (ad esempio plugin.ini) nel pacchetto, e l'installatore di Total Commander sostituisce la tua copia con quel file. Con questa opzione attiva, i file di impostazioni che hai modificato vengono salvati prima di un aggiornamento e ripristinati dopo; le nuove impostazioni della nuova versione vengono aggiunte ai file .ini, e il file della nuova versione viene conservato come .new. Se la cartella del plugin richiede i diritti di amministratore (ad esempio Total Commander in Program Files), Windows chiede ancora una volta il permesso per ripristinare i file.",
                "Veel plugins leveren hun instellingenbestand (bijvoorbeeld plugin.ini) mee in het pakket, en het installatieprogramma van Total Commander vervangt jouw exemplaar daarmee. Met deze optie worden de instellingenbestanden die je hebt gewijzigd vóór een update bewaard en daarna teruggezet; nieuwe instellingen uit de nieuwe versie worden aan .ini-bestanden toegevoegd, en het bestand van de nieuwe versie blijft bewaard als .new. Als de pluginmap administratorrechten vereist (bijvoorbeeld Total Commander onder Program Files), vraagt Windows nog een keer om toestemming om de bestanden terug te zetten.",
                "Mnohé pluginy majú súbor nastavení (napr. plugin.ini) priamo v balíku a inštalátor Total Commandera ním nahradí vašu kópiu. Ak je táto voľba zapnutá, súbory nastavení, ktoré ste zmenili, sa pred aktualizáciou zálohujú a potom vrátia; do súborov .ini sa pridajú nové nastavenia z novej verzie a súbor novej verzie zostane ako .new. Ak priečinok pluginu vyžaduje práva správcu (napr. Total Commander v Program Files), Windows ešte raz požiada o povolenie na vrátenie súborov." },

            // Where a downloaded archive is shown.
            ["AfterDownload"]    = new[] { "After a download", "После скачивания", "Po pobraniu",
                "Après un téléchargement", "Nach einem Download", "Después de una descarga",
                "Po stažení", "Dopo un download", "Na een download", "Po stiahnutí" },
            ["AfterDownloadHelp"]= new[] { "Where the saved archive is shown. If Total Commander runs as administrator, Explorer is used instead.", "Где показать сохранённый архив. Если Total Commander запущен от имени администратора, используется Проводник.",
                "Gdzie pokazać zapisane archiwum. Jeśli Total Commander działa jako administrator, używany jest Eksplorator.",
                "Où afficher l'archive enregistrée. Si Total Commander s'exécute en tant qu'administrateur, l'Explorateur est utilisé à la place.",
                "Wo das gespeicherte Archiv angezeigt wird. Läuft Total Commander als Administrator, wird stattdessen der Explorer verwendet.",
                "Dónde se muestra el archivo guardado. Si Total Commander se ejecuta como administrador, se usa el Explorador.",
                "Kde se uložený archiv zobrazí. Pokud Total Commander běží jako správce, použije se Průzkumník.",
                "Dove mostrare l'archivio salvato. Se Total Commander è in esecuzione come amministratore, viene usato Esplora file.",
                "Waar het opgeslagen archief wordt getoond. Als Total Commander als administrator draait, wordt Verkenner gebruikt.",
                "Kde sa uložený archív zobrazí. Ak Total Commander beží ako správca, použije sa Prieskumník." },
            ["AfterExplorer"] = new[] { "Show in Explorer", "Показать в Проводнике",
                "Pokaż w Eksploratorze", "Afficher dans l'Explorateur", "Im Explorer anzeigen",
                "Mostrar en el Explorador", "Zobrazit v Průzkumníku", "Mostra in Esplora file",
                "Tonen in Verkenner", "Zobraziť v Prieskumníkovi" },
            ["AfterTc"]       = new[] { "Show in Total Commander", "Показать в Total Commander",
                "Pokaż w Total Commanderze", "Afficher dans Total Commander", "In Total Commander anzeigen",
                "Mostrar en Total Commander", "Zobrazit v Total Commanderu", "Mostra in Total Commander",
                "Tonen in Total Commander", "Zobraziť v Total Commanderi" },
            ["AfterNothing"]  = new[] { "Don't open anything", "Ничего не открывать", "Nic nie otwieraj",
                "Ne rien ouvrir", "Nichts öffnen", "No abrir nada", "Nic neotevírat", "Non aprire nulla",
                "Niets openen", "Nič neotvárať" },

            // 10. Section headers (shared) =====================================
            ["SecTc"]         = new[] { "Total Commander" },
            ["TcFolder"]      = new[] { "Total Commander folder", "Папка Total Commander", "Folder Total Commandera",
                "Dossier de Total Commander", "Total-Commander-Ordner", "Carpeta de Total Commander",
                "Složka Total Commanderu", "Cartella di Total Commander", "Map van Total Commander",
                "Priečinok Total Commandera" },
            ["TcFolderHelp"]  = new[] { "Where TOTALCMD.EXE or TOTALCMD64.EXE is. Leave empty to detect it automatically.",
                "Где лежит TOTALCMD.EXE или TOTALCMD64.EXE. Оставьте пустым, чтобы найти автоматически.",
                "Gdzie znajduje się TOTALCMD.EXE lub TOTALCMD64.EXE. Pozostaw puste, aby wykryć automatycznie.",
                "Emplacement de TOTALCMD.EXE ou TOTALCMD64.EXE. Laissez vide pour le détecter automatiquement.",
                "Wo TOTALCMD.EXE oder TOTALCMD64.EXE liegt. Leer lassen, um ihn automatisch zu finden.",
                "Dónde está TOTALCMD.EXE o TOTALCMD64.EXE. Déjalo vacío para detectarlo automáticamente.",
                "Kde je TOTALCMD.EXE nebo TOTALCMD64.EXE. Ponechte prázdné pro automatické zjištění.",
                "Dove si trova TOTALCMD.EXE o TOTALCMD64.EXE. Lascia vuoto per rilevarlo automaticamente.",
                "Waar TOTALCMD.EXE of TOTALCMD64.EXE staat. Laat leeg om het automatisch te zoeken.",
                "Kde je TOTALCMD.EXE alebo TOTALCMD64.EXE. Nechajte prázdne na automatické zistenie." },
            ["Reset"]         = new[] { "Reset", "Сбросить", "Resetuj", "Réinitialiser", "Zurücksetzen",
                "Restablecer", "Výchozí", "Ripristina", "Herstellen", "Predvolené" },
            ["Browse"]        = new[] { "Browse…", "Обзор…", "Przeglądaj…", "Parcourir…", "Durchsuchen…",
                "Examinar…", "Procházet…", "Sfoglia…", "Bladeren…", "Prehľadávať…" },
            ["TcDirFromCmd"]  = new[] { "Set by --tc-dir on the command line.", "Задана параметром --tc-dir в командной строке.",
                "Ustawione parametrem --tc-dir w wierszu poleceń.", "Défini par --tc-dir sur la ligne de commande.",
                "Über --tc-dir in der Befehlszeile festgelegt.", "Definido con --tc-dir en la línea de comandos.",
                "Nastaveno parametrem --tc-dir v příkazovém řádku.", "Impostato con --tc-dir dalla riga di comando.",
                "Ingesteld met --tc-dir op de opdrachtregel.", "Nastavené parametrom --tc-dir v príkazovom riadku." },
            ["IniFile"]       = new[] { "Settings file (wincmd.ini)", "Файл настроек (wincmd.ini)", "Plik ustawień (wincmd.ini)",
                "Fichier de paramètres (wincmd.ini)", "Einstellungsdatei (wincmd.ini)", "Archivo de configuración (wincmd.ini)",
                "Soubor nastavení (wincmd.ini)", "File delle impostazioni (wincmd.ini)", "Instellingenbestand (wincmd.ini)",
                "Súbor nastavení (wincmd.ini)" },
            ["IniHelp"]       = new[] { "The manager reads it to find installed plugins and to see when TC registers a new one. Set it if you start TC with /i=… or keep the ini somewhere unusual.",
                "Менеджер читает его, чтобы найти установленные плагины и увидеть, когда TC зарегистрирует новый. Укажите его, если запускаете TC с /i=… или храните ini в необычном месте.",
                "Menedżer odczytuje go, aby znaleźć zainstalowane wtyczki i zobaczyć, kiedy TC zarejestruje nową. Ustaw go, jeśli uruchamiasz TC z /i=… albo trzymasz plik ini w nietypowym miejscu.",
                "Le gestionnaire le lit pour trouver les plugins installés et savoir quand TC en enregistre un nouveau. Indiquez-le si vous lancez TC avec /i=… ou si le fichier ini se trouve à un emplacement inhabituel.",
                "Der Manager liest sie, um installierte Plugins zu finden und zu erkennen, wann TC ein neues registriert. Geben Sie sie an, wenn Sie TC mit /i=… starten oder die ini an einem ungewöhnlichen Ort liegt.",
                "El gestor lo lee para encontrar los plugins instalados y saber cuándo TC registra uno nuevo. Indícalo si inicias TC con /i=… o guardas el ini en un lugar poco habitual.",
                "Správce ho čte, aby našel nainstalované pluginy a poznal, kdy TC zaregistruje nový. Nastavte ho, pokud spouštíte TC s /i=… nebo máte ini na neobvyklém místě.",
                "Il gestore lo legge per trovare i plugin installati e capire quando TC ne registra uno nuovo. Impostalo se avvii TC con /i=… o tieni il file ini in una posizione insolita.",
                "Pluginbeheer leest het om geïnstalleerde plugins te vinden en te zien wanneer TC een nieuwe registreert. Stel het in als je TC start met /i=… of het ini-bestand op een ongebruikelijke plek staat.",
                "Správca ho číta, aby našiel nainštalované pluginy a zistil, kedy TC zaregistruje nový. Nastavte ho, ak spúšťate TC s /i=… alebo máte ini na nezvyčajnom mieste." },
            ["ShowIni"]       = new[] { "Show wincmd.ini", "Показать wincmd.ini", "Pokaż wincmd.ini",
                "Afficher wincmd.ini", "wincmd.ini anzeigen", "Mostrar wincmd.ini", "Zobrazit wincmd.ini",
                "Mostra wincmd.ini", "wincmd.ini tonen", "Zobraziť wincmd.ini" },
            ["SecCatalog"]    = new[] { "Catalog", "Каталог", "Katalog", "Catalogue", "Katalog", "Catálogo",
                "Katalog", "Catalogo", "Catalogus", "Katalóg" },
            ["Language"]      = new[] { "Language", "Язык", "Język", "Langue", "Sprache", "Idioma", "Jazyk", "Lingua", "Taal", "Jazyk" },
            ["LanguageHelp"]  = new[] { "For the interface and the plugin descriptions. totalcmd.net has descriptions in English and Russian; with other languages they are shown in English.",
                "Для интерфейса и описаний плагинов. На totalcmd.net описания есть на английском и русском; для других языков они показываются на английском.",
                "Dla interfejsu i opisów wtyczek. Na totalcmd.net opisy są po angielsku i rosyjsku; przy innych językach wyświetlane są po angielsku.",
                "Pour l'interface et les descriptions des plugins. totalcmd.net propose des descriptions en anglais et en russe ; pour les autres langues, elles s'affichent en anglais.",
                "Für die Oberfläche und die Plugin-Beschreibungen. totalcmd.net hat Beschreibungen auf Englisch und Russisch; bei anderen Sprachen werden sie auf Englisch angezeigt.",
                "Para la interfaz y las descripciones de los plugins. totalcmd.net tiene descripciones en inglés y ruso; en otros idiomas se muestran en inglés.",
                "Pro rozhraní a popisy pluginů. totalcmd.net má popisy v angličtině a ruštině; v ostatních jazycích se zobrazují anglicky.",
                "Per l'interfaccia e le descrizioni dei plugin. totalcmd.net ha descrizioni in inglese e russo; nelle altre lingue vengono mostrate in inglese.",
                "Voor de interface en de pluginbeschrijvingen. totalcmd.net heeft beschrijvingen in het Engels en Russisch; bij andere talen worden ze in het Engels getoond.",
                "Pre rozhranie a popisy pluginov. totalcmd.net má popisy v angličtine a ruštine; v ostatných jazykoch sa zobrazujú po anglicky." },
            // The language choice that follows Windows.
            ["SameAsWindows"] = new[] { "Same as Windows", "Как в Windows", "Jak w systemie Windows",
                "Comme Windows", "Wie Windows", "Igual que Windows", "Podle Windows", "Come Windows",
                "Zoals Windows", "Podľa Windows" },

            ["SecAppearance"] = new[] { "Appearance", "Внешний вид", "Wygląd",
                "Apparence", "Darstellung", "Apariencia", "Vzhled", "Aspetto", "Weergave", "Vzhľad" },
            ["Theme"]          = new[] { "Theme", "Тема", "Motyw", "Thème", "Design", "Tema", "Motiv", "Tema",
                "Thema", "Motív" },
            ["ThemeLight"]     = new[] { "Light", "Светлая", "Jasny", "Clair", "Hell", "Claro", "Světlý",
                "Chiaro", "Licht", "Svetlý" },
            ["ThemeDark"]      = new[] { "Dark", "Тёмная", "Ciemny", "Sombre", "Dunkel", "Oscuro", "Tmavý",
                "Scuro", "Donker", "Tmavý" },
            ["HideUnavail"]   = new[] { "Hide plugins that aren't available for my Total Commander", "Скрывать плагины, недоступные для моего Total Commander",
                "Ukryj wtyczki niedostępne dla mojego Total Commandera",
                "Masquer les plugins non disponibles pour mon Total Commander",
                "Plugins ausblenden, die für meinen Total Commander nicht verfügbar sind",
                "Ocultar los plugins no disponibles para mi Total Commander",
                "Skrýt pluginy, které nejsou dostupné pro můj Total Commander",
                "Nascondi i plugin non disponibili per il mio Total Commander",
                "Plugins verbergen die niet beschikbaar zijn voor mijn Total Commander",
                "Skryť pluginy, ktoré nie sú dostupné pre môj Total Commander" },
            ["HideUnavailHelp"]= new[] { "For example, plugins that only exist in a 32-bit version when you use TC 64-bit.",
                "Например, плагины, у которых есть только 32-битная версия, если у вас TC 64-бит.",
                "Na przykład wtyczki dostępne tylko w wersji 32-bitowej, gdy używasz TC 64-bit.",
                "Par exemple, les plugins qui n'existent qu'en 32 bits si vous utilisez TC 64 bits.",
                "Zum Beispiel Plugins, die es nur als 32-Bit-Version gibt, wenn Sie TC 64-Bit verwenden.",
                "Por ejemplo, plugins que solo existen en versión de 32 bits si usas TC de 64 bits.",
                "Například pluginy, které existují jen ve 32bitové verzi, pokud používáte 64bitový TC.",
                "Ad esempio, plugin che esistono solo in versione a 32 bit se usi TC a 64 bit.",
                "Bijvoorbeeld plugins die alleen in een 32-bits versie bestaan als je TC 64-bits gebruikt.",
                "Napríklad pluginy, ktoré existujú len v 32-bitovej verzii, ak používate 64-bitový TC." },

            // Downloads ========================================================
            ["SecDownloads"]   = new[] { "Downloads", "Загрузки", "Pobieranie", "Téléchargements", "Downloads",
                "Descargas", "Stahování", "Download", "Downloads", "Sťahovanie" },

            // Plugin buttons ==================================================
            ["PluginButtons"]  = new[] { "Plugin buttons", "Кнопки плагинов", "Przyciski wtyczek",
                "Boutons des plugins", "Plugin-Schaltflächen", "Botones de los plugins", "Tlačítka pluginů",
                "Pulsanti dei plugin", "Pluginknoppen", "Tlačidlá pluginov" },
            ["ModeInstall"]  = new[] { "Install plugins and updates in Total Commander", "Устанавливать плагины и обновления в Total Commander",
                "Instaluj wtyczki i aktualizacje w Total Commanderze", "Installer les plugins et les mises à jour dans Total Commander",
                "Plugins und Updates in Total Commander installieren", "Instalar plugins y actualizaciones en Total Commander",
                "Instalovat pluginy a aktualizace do Total Commanderu", "Installa plugin e aggiornamenti in Total Commander",
                "Plugins en updates in Total Commander installeren", "Inštalovať pluginy a aktualizácie do Total Commandera" },
            ["ModeDownload"]  = new[] { "Only download plugins and updates", "Только скачивать плагины и обновления",
                "Tylko pobieraj wtyczki i aktualizacje", "Télécharger seulement les plugins et les mises à jour",
                "Plugins und Updates nur herunterladen", "Solo descargar plugins y actualizaciones",
                "Pluginy a aktualizace pouze stahovat", "Scarica solo plugin e aggiornamenti",
                "Plugins en updates alleen downloaden", "Pluginy a aktualizácie iba sťahovať" },
            ["ModeDownloadHelp"] = new[] { "The archives are saved to the folder below, and you install them yourself.", "Архивы сохраняются в папку ниже, а устанавливаете вы их сами.",
                "Archiwa są zapisywane w folderze poniżej, a instalujesz je samodzielnie.",
                "Les archives sont enregistrées dans le dossier ci-dessous et vous les installez vous-même.",
                "Die Archive werden im Ordner unten gespeichert, installiert werden sie von Ihnen.",
                "Los archivos se guardan en la carpeta de abajo y los instalas tú mismo.",
                "Archivy se uloží do složky níže a nainstalujete je sami.",
                "Gli archivi vengono salvati nella cartella qui sotto e li installi tu.",
                "De archieven worden in de map hieronder opgeslagen en je installeert ze zelf.",
                "Archívy sa uložia do priečinka nižšie a nainštalujete ich sami." },
            ["SaveManualTo"] = new[] { "Save downloaded plugins to", "Сохранять скачанные плагины в",
                "Zapisuj pobrane wtyczki w", "Enregistrer les plugins téléchargés dans",
                "Heruntergeladene Plugins speichern in", "Guardar los plugins descargados en",
                "Ukládat stažené pluginy do", "Salva i plugin scaricati in", "Gedownloade plugins opslaan in",
                "Ukladať stiahnuté pluginy do" },
            ["SaveManualHelp"] = new[] { "A copy of every downloaded plugin archive is kept here. Plugins that can't be installed automatically are installed from here by hand.",
                "Здесь хранится копия каждого скачанного архива плагина. Плагины, которые нельзя установить автоматически, устанавливаются отсюда вручную.",
                "Tutaj przechowywana jest kopia każdego pobranego archiwum wtyczki. Wtyczki, których nie można zainstalować automatycznie, instaluje się stąd ręcznie.",
                "Une copie de chaque archive de plugin téléchargée est conservée ici. Les plugins qui ne s'installent pas automatiquement s'installent d'ici à la main.",
                "Hier wird eine Kopie jedes heruntergeladenen Plugin-Archivs aufbewahrt. Plugins, die sich nicht automatisch installieren lassen, werden von hier aus manuell installiert.",
                "Aquí se guarda una copia de cada archivo de plugin descargado. Los plugins que no se pueden instalar automáticamente se instalan desde aquí a mano.",
                "Zde se uchovává kopie každého staženého archivu pluginu. Pluginy, které nelze nainstalovat automaticky, se odsud instalují ručně.",
                "Qui viene conservata una copia di ogni archivio di plugin scaricato. I plugin che non si installano automaticamente si installano da qui a mano.",
                "Hier wordt een kopie van elk gedownload pluginarchief bewaard. Plugins die niet automatisch kunnen worden geïnstalleerd, installeer je hiervandaan met de hand.",
                "Tu sa uchováva kópia každého stiahnutého archívu pluginu. Pluginy, ktoré nemožno nainštalovať automaticky, sa odtiaľto inštalujú ručne." },
            ["Server"]        = new[] { "Download server", "Сервер загрузки", "Serwer pobierania",
                "Serveur de téléchargement", "Download-Server", "Servidor de descarga", "Server pro stahování",
                "Server di download", "Downloadserver", "Server na sťahovanie" },
            ["ServerHelp"]    = new[] { "Where the catalog and plugins are downloaded from. Automatic uses wincmd.ru for the Russian interface and totalcmd.net otherwise. If one doesn't respond, the other is tried.",
                "Откуда скачиваются каталог и плагины. Автоматически: wincmd.ru для русского интерфейса, totalcmd.net для остальных. Если один не отвечает, используется другой.",
                "Skąd pobierane są katalog i wtyczki. Automatycznie: wincmd.ru dla rosyjskiego interfejsu, w pozostałych przypadkach totalcmd.net. Jeśli jeden nie odpowiada, używany jest drugi.",
                "D'où sont téléchargés le catalogue et les plugins. Automatique : wincmd.ru pour l'interface russe, totalcmd.net sinon. Si l'un ne répond pas, l'autre est essayé.",
                "Woher Katalog und Plugins geladen werden. Automatisch: wincmd.ru für die russische Oberfläche, sonst totalcmd.net. Antwortet einer nicht, wird der andere versucht.",
                "Desde dónde se descargan el catálogo y los plugins. Automático: wincmd.ru para la interfaz en ruso y totalcmd.net en los demás casos. Si uno no responde, se prueba el otro.",
                "Odkud se stahuje katalog a pluginy. Automaticky: wincmd.ru pro ruské rozhraní, jinak totalcmd.net. Pokud jeden neodpovídá, zkusí se druhý.",
                "Da dove vengono scaricati il catalogo e i plugin. Automatico: wincmd.ru per l'interfaccia russa, altrimenti totalcmd.net. Se uno non risponde, si prova l'altro.",
                "Waarvandaan de catalogus en plugins worden gedownload. Automatisch: wincmd.ru voor de Russische interface, anders totalcmd.net. Als de ene niet reageert, wordt de andere geprobeerd.",
                "Odkiaľ sa sťahuje katalóg a pluginy. Automaticky: wincmd.ru pre ruské rozhranie, inak totalcmd.net. Ak jeden neodpovedá, skúsi sa druhý." },
            ["ServerAuto"]    = new[] { "Automatic", "Автоматически", "Automatycznie", "Automatique", "Automatisch",
                "Automático", "Automaticky", "Automatico", "Automatisch", "Automaticky" },

            // Data =============================================================
            ["SecData"]       = new[] { "Data", "Данные", "Dane", "Données", "Daten", "Datos", "Data", "Dati",
                "Gegevens", "Údaje" },
            ["PortableMode"]  = new[] { "Store settings in the program folder", "Хранить настройки в папке программы",
                "Przechowuj ustawienia w folderze programu", "Enregistrer les paramètres dans le dossier du programme",
                "Einstellungen im Programmordner speichern", "Guardar la configuración en la carpeta del programa",
                "Ukládat nastavení do složky programu", "Salva le impostazioni nella cartella del programma",
                "Instellingen in de programmamap opslaan", "Ukladať nastavenia do priečinka programu" },
            ["PortableHelp"]  = new[] { "For a portable Total Commander: settings, install history and the catalog are kept next to TcPluginManager.exe, with paths relative to it, so they still work under another drive letter.",
                "Для переносного Total Commander: настройки, история установок и каталог хранятся рядом с TcPluginManager.exe, а пути — относительно него, поэтому всё работает и с другой буквой диска.",
                "Dla przenośnego Total Commandera: ustawienia, historia instalacji i katalog są przechowywane obok TcPluginManager.exe, a ścieżki względem niego, więc działają też pod inną literą dysku.",
                "Pour un Total Commander portable : les paramètres, l'historique des installations et le catalogue sont conservés à côté de TcPluginManager.exe, avec des chemins relatifs, et fonctionnent donc aussi sous une autre lettre de lecteur.",
                "Für einen portablen Total Commander: Einstellungen, Installationsverlauf und Katalog liegen neben TcPluginManager.exe, die Pfade relativ dazu, sodass alles auch unter einem anderen Laufwerksbuchstaben funktioniert.",
                "Para un Total Commander portátil: la configuración, el historial de instalaciones y el catálogo se guardan junto a TcPluginManager.exe, con rutas relativas, así que funcionan también con otra letra de unidad.",
                "Pro přenosný Total Commander: nastavení, historie instalací a katalog se ukládají vedle TcPluginManager.exe a cesty relativně k němu, takže vše funguje i pod jiným písmenem jednotky.",
                "Per un Total Commander portatile: impostazioni, cronologia delle installazioni e catalogo sono conservati accanto a TcPluginManager.exe, con percorsi relativi, quindi funzionano anche con un'altra lettera di unità.",
                "Voor een draagbare Total Commander: instellingen, installatiegeschiedenis en catalogus staan naast TcPluginManager.exe, met paden relatief daaraan, zodat alles ook onder een andere stationsletter werkt.",
                "Pre prenosný Total Commander: nastavenia, história inštalácií a katalóg sa ukladajú vedľa TcPluginManager.exe a cesty relatívne k nemu, takže všetko funguje aj pod iným písmenom jednotky." },
            ["PortableNotWritable"] = new[] { "Can't write to the program folder ({0}). Move the program to a folder you can write to, e.g. next to a portable Total Commander.",
                "Нет прав на запись в папку программы ({0}). Переместите программу в папку, доступную для записи, например рядом с переносным Total Commander.",
                "Brak uprawnień do zapisu w folderze programu ({0}). Przenieś program do folderu z prawem zapisu, np. obok przenośnego Total Commandera.",
                "Impossible d'écrire dans le dossier du programme ({0}). Déplacez le programme dans un dossier accessible en écriture, par exemple à côté d'un Total Commander portable.",
                "Der Programmordner ist nicht beschreibbar ({0}). Verschieben Sie das Programm in einen beschreibbaren Ordner, z. B. neben einen portablen Total Commander.",
                "No se puede escribir en la carpeta del programa ({0}). Mueve el programa a una carpeta con permiso de escritura, por ejemplo junto a un Total Commander portátil.",
                "Do složky programu nelze zapisovat ({0}). Přesuňte program do složky s právem zápisu, například vedle přenosného Total Commanderu.",
                "Impossibile scrivere nella cartella del programma ({0}). Sposta il programma in una cartella scrivibile, ad esempio accanto a un Total Commander portatile.",
                "Kan niet naar de programmamap schrijven ({0}). Verplaats het programma naar een map waarin je kunt schrijven, bijvoorbeeld naast een draagbare Total Commander.",
                "Do priečinka programu nemožno zapisovať ({0}). Presuňte program do priečinka s právom zápisu, napríklad vedľa prenosného Total Commandera." },
            ["PortableMoveFailed"] = new[] { "Couldn't move the files: {0}", "Не удалось переместить файлы: {0}",
                "Nie udało się przenieść plików: {0}", "Impossible de déplacer les fichiers : {0}",
                "Die Dateien konnten nicht verschoben werden: {0}", "No se pudieron mover los archivos: {0}",
                "Soubory se nepodařilo přesunout: {0}", "Impossibile spostare i file: {0}",
                "Kan de bestanden niet verplaatsen: {0}", "Súbory sa nepodarilo presunúť: {0}" },
            ["OpenDataFolder"] = new[] { "Open data folder", "Открыть папку данных", "Otwórz folder danych",
                "Ouvrir le dossier des données", "Datenordner öffnen", "Abrir carpeta de datos",
                "Otevřít složku dat", "Apri la cartella dei dati", "Gegevensmap openen",
                "Otvoriť priečinok s údajmi" },
            ["SettingsAndHistory"] = new[] { "Settings and install history", "Настройки и история установок",
                "Ustawienia i historia instalacji", "Paramètres et historique des installations",
                "Einstellungen und Installationsverlauf", "Configuración e historial de instalaciones",
                "Nastavení a historie instalací", "Impostazioni e cronologia delle installazioni",
                "Instellingen en installatiegeschiedenis", "Nastavenia a história inštalácií" },

            // 11. Folder/file dialogs ========================================
            ["PickTcFolder"] = new[] { "Choose the Total Commander folder", "Выберите папку Total Commander",
                "Wybierz folder Total Commandera", "Choisissez le dossier de Total Commander",
                "Total-Commander-Ordner auswählen", "Elige la carpeta de Total Commander",
                "Vyberte složku Total Commanderu", "Scegli la cartella di Total Commander",
                "Kies de map van Total Commander", "Vyberte priečinok Total Commandera" },
            ["PickIni"]      = new[] { "Choose wincmd.ini", "Выберите wincmd.ini", "Wybierz wincmd.ini",
                "Choisissez wincmd.ini", "wincmd.ini auswählen", "Elige wincmd.ini", "Vyberte wincmd.ini",
                "Scegli wincmd.ini", "Kies wincmd.ini", "Vyberte wincmd.ini" },
            ["IniFilter"]    = new[] { "Total Commander settings (*.ini)|*.ini|All files (*.*)|*.*",
                "Настройки Total Commander (*.ini)|*.ini|Все файлы (*.*)|*.*",
                "Ustawienia Total Commandera (*.ini)|*.ini|Wszystkie pliki (*.*)|*.*",
                "Paramètres de Total Commander (*.ini)|*.ini|Tous les fichiers (*.*)|*.*",
                "Total-Commander-Einstellungen (*.ini)|*.ini|Alle Dateien (*.*)|*.*",
                "Configuración de Total Commander (*.ini)|*.ini|Todos los archivos (*.*)|*.*",
                "Nastavení Total Commanderu (*.ini)|*.ini|Všechny soubory (*.*)|*.*",
                "Impostazioni di Total Commander (*.ini)|*.ini|Tutti i file (*.*)|*.*",
                "Instellingen van Total Commander (*.ini)|*.ini|Alle bestanden (*.*)|*.*",
                "Nastavenia Total Commandera (*.ini)|*.ini|Všetky súbory (*.*)|*.*" },
            ["PickDownload"] = new[] { "Choose where to save plugins for manual installation",
                "Выберите, куда сохранять плагины для ручной установки",
                "Wybierz, gdzie zapisywać wtyczki do ręcznej instalacji",
                "Choisissez où enregistrer les plugins à installer manuellement",
                "Ordner für Plugins zur manuellen Installation auswählen",
                "Elige dónde guardar los plugins para instalación manual",
                "Vyberte, kam ukládat pluginy pro ruční instalaci",
                "Scegli dove salvare i plugin da installare manualmente",
                "Kies waar plugins voor handmatige installatie worden opgeslagen",
                "Vyberte, kam ukladať pluginy na ručnú inštaláciu" },

            // Folder/file validation ==========================================
            ["ErrNoFolder"]  = new[] { "This folder doesn't exist.", "Такой папки нет.", "Ten folder nie istnieje.",
                "Ce dossier n'existe pas.", "Dieser Ordner existiert nicht.", "Esta carpeta no existe.",
                "Tato složka neexistuje.", "Questa cartella non esiste.", "Deze map bestaat niet.",
                "Tento priečinok neexistuje." },
            ["ErrNoTcExe"]   = new[] { "No TOTALCMD.EXE or TOTALCMD64.EXE in this folder.",
                "В этой папке нет TOTALCMD.EXE или TOTALCMD64.EXE.",
                "W tym folderze nie ma TOTALCMD.EXE ani TOTALCMD64.EXE.",
                "Ni TOTALCMD.EXE ni TOTALCMD64.EXE dans ce dossier.", "Keine TOTALCMD.EXE oder TOTALCMD64.EXE in diesem Ordner.",
                "No hay TOTALCMD.EXE ni TOTALCMD64.EXE en esta carpeta.",
                "V této složce není TOTALCMD.EXE ani TOTALCMD64.EXE.",
                "In questa cartella non c'è TOTALCMD.EXE né TOTALCMD64.EXE.",
                "Geen TOTALCMD.EXE of TOTALCMD64.EXE in deze map.",
                "V tomto priečinku nie je TOTALCMD.EXE ani TOTALCMD64.EXE." },
            ["ErrNoFile"]    = new[] { "This file doesn't exist.", "Такого файла нет.", "Ten plik nie istnieje.",
                "Ce fichier n'existe pas.", "Diese Datei existiert nicht.", "Este archivo no existe.",
                "Tento soubor neexistuje.", "Questo file non esiste.", "Dit bestand bestaat niet.",
                "Tento súbor neexistuje." },

            // Profile & autodetect ============================================
            ["AutoX"]           = new[] { "Automatic: {0}", "Автоматически: {0}", "Automatycznie: {0}",
                "Automatique : {0}", "Automatisch: {0}", "Automático: {0}", "Automaticky: {0}",
                "Automatico: {0}", "Automatisch: {0}", "Automaticky: {0}" },
            ["AutoNotFound"]    = new[] { "Automatic (not found)", "Автоматически (не найдено)", "Automatycznie (nie znaleziono)",
                "Automatique (introuvable)", "Automatisch (nicht gefunden)", "Automático (no encontrado)",
                "Automaticky (nenalezeno)", "Automatico (non trovato)", "Automatisch (niet gevonden)", "Automaticky (nenašlo sa)" },
            ["TcNotFoundChoose"]= new[] { "Total Commander wasn't found. Choose its folder above.",
                "Total Commander не найден. Укажите его папку выше.",
                "Nie znaleziono Total Commandera. Wskaż jego folder powyżej.",
                "Total Commander introuvable. Choisissez son dossier ci-dessus.",
                "Total Commander wurde nicht gefunden. Wählen Sie oben seinen Ordner.",
                "No se encontró Total Commander. Elige su carpeta arriba.",
                "Total Commander nebyl nalezen. Vyberte jeho složku výše.",
                "Total Commander non trovato. Scegli la sua cartella qui sopra.",
                "Total Commander niet gevonden. Kies hierboven de map.",
                "Total Commander sa nenašiel. Vyberte jeho priečinok vyššie." },
            ["Running"]         = new[] { "running", "запущен", "uruchomiony", "en cours d'exécution", "läuft",
                "en ejecución", "spuštěn", "in esecuzione", "actief", "spustený" },
            ["RunningAdmin"]    = new[] { "running as administrator", "запущен от имени администратора",
                "uruchomiony jako administrator", "exécuté en tant qu'administrateur", "läuft als Administrator",
                "en ejecución como administrador", "spuštěn jako správce", "in esecuzione come amministratore",
                "actief als administrator", "spustený ako správca" },
            ["NotRunning"]      = new[] { "not running", "не запущен", "nieuruchomiony", "non lancé", "läuft nicht",
                "no está en ejecución", "nespuštěn", "non in esecuzione", "niet actief", "nespustený" },
            ["SummarySettings"] = new[] { "Settings: {0}", "Настройки: {0}", "Ustawienia: {0}", "Paramètres : {0}",
                "Einstellungen: {0}", "Configuración: {0}", "Nastavení: {0}", "Impostazioni: {0}",
                "Instellingen: {0}", "Nastavenia: {0}" },
            ["NotFound"]        = new[] { "not found", "не найден", "nie znaleziono", "introuvable", "nicht gefunden",
                "no encontrado", "nenalezeno", "non trovato", "niet gevonden", "nenašiel sa" },
            ["PluginsFolder"]   = new[] { "Plugins folder: {0}", "Папка плагинов: {0}", "Folder wtyczek: {0}",
                "Dossier des plugins : {0}", "Plugin-Ordner: {0}", "Carpeta de plugins: {0}",
                "Složka pluginů: {0}", "Cartella dei plugin: {0}", "Pluginmap: {0}", "Priečinok pluginov: {0}" },

            // 12. About ========================================================
            ["VersionX"]     = new[] { "Version {0}", "Версия {0}", "Wersja {0}", "Version {0}", "Version {0}",
                "Versión {0}", "Verze {0}", "Versione {0}", "Versie {0}", "Verzia {0}" },
            ["Copyright"]    = new[] { "© 2026 Renrania Lanlenia. All rights reserved.",
                "© 2026 Renrania Lanlenia. Все права защищены.", "© 2026 Renrania Lanlenia. Wszelkie prawa zastrzeżone.",
                "© 2026 Renrania Lanlenia. Tous droits réservés.", "© 2026 Renrania Lanlenia. Alle Rechte vorbehalten.",
                "© 2026 Renrania Lanlenia. Todos los derechos reservados.", "© 2026 Renrania Lanlenia. Všechna práva vyhrazena.",
                "© 2026 Renrania Lanlenia. Tutti i diritti riservati.", "© 2026 Renrania Lanlenia. Alle rechten voorbehouden.",
                "© 2026 Renrania Lanlenia. Všetky práva vyhradené." },
            ["AboutCatalog1"]= new[] { "This program works only with plugins that are added to the ",
                "Программа работает только с плагинами из каталога ",
                "Program działa tylko z wtyczkami dodanymi do katalogu ",
                "Ce programme fonctionne uniquement avec les plugins ajoutés au catalogue de ",
                "Dieses Programm funktioniert nur mit Plugins, die in den Plugin-Katalog von ",
                "Este programa solo funciona con los plugins añadidos al catálogo de ",
                "Program pracuje jen s pluginy, které jsou v katalogu ",
                "Questo programma funziona solo con i plugin aggiunti al catalogo di ",
                "Dit programma werkt alleen met plugins die zijn toegevoegd aan de plugincatalogus van ",
                "Program pracuje len s pluginmi, ktoré sú v katalógu " },
            ["AboutCatalog2"]= new[] { " plugin catalog. Everything you can find, install and update here comes from that catalog; plugins that aren't listed there don't appear in the manager.",
                ". Всё, что здесь можно найти, установить и обновить, берётся из этого каталога; плагинов, которых там нет, в менеджере не будет.",
                ". Wszystko, co można tu znaleźć, zainstalować i zaktualizować, pochodzi z tego katalogu; wtyczek, których tam nie ma, menedżer nie pokazuje.",
                ". Tout ce que vous pouvez trouver, installer et mettre à jour ici provient de ce catalogue ; les plugins qui n'y figurent pas n'apparaissent pas dans le gestionnaire.",
                " aufgenommen wurden. Alles, was Sie hier finden, installieren und aktualisieren können, stammt aus diesem Katalog; Plugins, die dort nicht aufgeführt sind, erscheinen im Manager nicht.",
                ". Todo lo que puedes encontrar, instalar y actualizar aquí procede de ese catálogo; los plugins que no figuran en él no aparecen en el gestor.",
                ". Vše, co zde lze najít, nainstalovat a aktualizovat, pochází z tohoto katalogu; pluginy, které tam nejsou, se ve správci nezobrazí.",
                ". Tutto ciò che puoi trovare, installare e aggiornare qui proviene da quel catalogo; i plugin non elencati lì non compaiono nel gestore.",
                ". Alles wat je hier kunt vinden, installeren en bijwerken, komt uit die catalogus; plugins die daar niet staan, verschijnen niet in Pluginbeheer.",
                ". Všetko, čo tu možno nájsť, nainštalovať a aktualizovať, pochádza z tohto katalógu; pluginy, ktoré tam nie sú, sa v správcovi nezobrazia." },
            ["AboutLicense"] = new[] { "Each plugin belongs to its author and has its own license. Total Commander is a product of Christian Ghisler, Ghisler Software GmbH; this manager is an independent program.",
                "Каждый плагин принадлежит своему автору и распространяется по своей лицензии. Total Commander — продукт Christian Ghisler, Ghisler Software GmbH; этот менеджер — независимая программа.",
                "Każda wtyczka należy do swojego autora i ma własną licencję. Total Commander jest produktem Christiana Ghislera, Ghisler Software GmbH; ten menedżer jest niezależnym programem.",
                "Chaque plugin appartient à son auteur et possède sa propre licence. Total Commander est un produit de Christian Ghisler, Ghisler Software GmbH ; ce gestionnaire est un programme indépendant.",
                "Jedes Plugin gehört seinem Autor und hat eine eigene Lizenz. Total Commander ist ein Produkt von Christian Ghisler, Ghisler Software GmbH; dieser Manager ist ein unabhängiges Programm.",
                "Cada plugin pertenece a su autor y tiene su propia licencia. Total Commander es un producto de Christian Ghisler, Ghisler Software GmbH; este gestor es un programa independiente.",
                "Každý plugin patří svému autorovi a má vlastní licenci. Total Commander je produktem Christiana Ghislera, Ghisler Software GmbH; tento správce je nezávislý program.",
                "Ogni plugin appartiene al suo autore e ha una propria licenza. Total Commander è un prodotto di Christian Ghisler, Ghisler Software GmbH; questo gestore è un programma indipendente.",
                "Elke plugin is van zijn auteur en heeft een eigen licentie. Total Commander is een product van Christian Ghisler, Ghisler Software GmbH; dit Pluginbeheer is een onafhankelijk programma.",
                "Každý plugin patrí svojmu autorovi a má vlastnú licenciu. Total Commander je produktom Christiana Ghislera, Ghisler Software GmbH; tento správca je nezávislý program." },
            ["AboutPrivacy"] = new[] { "Privacy: to count how many people use the manager, the catalog request includes the app version and a random install ID. Nothing else about you or your computer is sent.",
                "Конфиденциальность: чтобы считать, сколько людей пользуются менеджером, запрос каталога содержит версию программы и случайный идентификатор установки. Больше ничего о вас и вашем компьютере не передаётся.",
                "Prywatność: aby policzyć, ile osób korzysta z menedżera, zapytanie o katalog zawiera wersję programu i losowy identyfikator instalacji. Nic więcej o Tobie ani o Twoim komputerze nie jest wysyłane.",
                "Confidentialité : pour compter le nombre d'utilisateurs du gestionnaire, la requête du catalogue inclut la version du programme et un identifiant d'installation aléatoire. Rien d'autre sur vous ou votre ordinateur n'est envoyé.",
                "Datenschutz: Um zu zählen, wie viele Menschen den Manager nutzen, enthält die Katalogabfrage die Programmversion und eine zufällige Installations-ID. Sonst wird nichts über Sie oder Ihren Computer gesendet.",
                "Privacidad: para contar cuántas personas usan el gestor, la solicitud del catálogo incluye la versión del programa y un identificador de instalación aleatorio. No se envía nada más sobre ti ni sobre tu equipo.",
                "Soukromí: aby bylo možné spočítat, kolik lidí správce používá, obsahuje požadavek na katalog verzi programu a náhodný identifikátor instalace. Nic dalšího o vás ani o vašem počítači se neodesílá.",
                "Privacy: per contare quante persone usano il gestore, la richiesta del catalogo include la versione del programma e un ID di installazione casuale. Nient'altro su di te o sul tuo computer viene inviato.",
                "Privacy: om te tellen hoeveel mensen Pluginbeheer gebruiken, bevat de catalogusaanvraag de programmaversie en een willekeurige installatie-ID. Verder wordt er niets over jou of je computer verzonden.",
                "Súkromie: aby bolo možné spočítať, koľko ľudí správcu používa, obsahuje požiadavka na katalóg verziu programu a náhodný identifikátor inštalácie. Nič ďalšie o vás ani o vašom počítači sa neodosiela." },
            ["OpenHome"]     = new[] { "Open {0}", "Открыть {0}", "Otwórz {0}", "Ouvrir {0}", "{0} öffnen",
                "Abrir {0}", "Otevřít {0}", "Apri {0}", "{0} openen", "Otvoriť {0}" },
        };
    }
}
