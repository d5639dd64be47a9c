namespace Symelix.NFP.App.Base
{
    /// <summary>
    /// Each field holds a one-character string whose code point sits in the Unicode Private Use
    /// Area, which has no standard glyph. It shows as the named icon only when the element's font
    /// is one that maps these points; any other font shows a fallback box or nothing. Several names
    /// share one code point because they are aliases for the same icon. Compare the values with ==
    /// or Equals, which compare by content, so aliases match each other. Every value is built when
    /// the type is first used, in declaration order, and none of them depend on another.
    /// </summary>
    public static class FontAwesomeIcons
    {
        /// <summary>
        /// fa-500px
        /// </summary>
        public static string Fa500px = '\uF26e'.ToString();
		/// <summary>
		/// fa-adjust
		/// </summary>
		public static string FaAdjust = '\uF042'.ToString();
		/// <summary>
		/// fa-adn
		/// </summary>
		public static string FaAdn = '\uF170'.ToString();
		/// <summary>
		/// fa-align-center
		/// </summary>
		public static string FaAlignCenter = '\uF037'.ToString();
		/// <summary>
		/// fa-align-justify
		/// </summary>
		public static string FaAlignJustify = '\uF039'.ToString();
		/// <summary>
		/// fa-align-left
		/// </summary>
		public static string FaAlignLeft = '\uF036'.ToString();
		/// <summary>
		/// fa-align-right
		/// </summary>
		public static string FaAlignRight = '\uF038'.ToString();
		/// <summary>
		/// fa-amazon
		/// </summary>
		public static string FaAmazon = '\uF270'.ToString();
		/// <summary>
		/// fa-ambulance
		/// </summary>
		public static string FaAmbulance = '\uF0f9'.ToString();
		/// <summary>
		/// fa-american-sign-language-interpreting
		/// </summary>
		public static string FaAmericanSignLanguageInterpreting = '\uF2a3'.ToString();
		/// <summary>
		/// fa-anchor
		/// </summary>
		public static string FaAnchor = '\uF13d'.ToString();
		/// <summary>
		/// fa-android
		/// </summary>
		public static string FaAndroid = '\uF17b'.ToString();
		/// <summary>
		/// fa-angellist
		/// </summary>
		public static string FaAngellist = '\uF209'.ToString();
		/// <summary>
		/// fa-angle-double-down
		/// </summary>
		public static string FaAngleDoubleDown = '\uF103'.ToString();
		/// <summary>
		/// fa-angle-double-left
		/// </summary>
		public static string FaAngleDoubleLeft = '\uF100'.ToString();
		/// <summary>
		/// fa-angle-double-right
		/// </summary>
		public static string FaAngleDoubleRight = '\uF101'.ToString();
		/// <summary>
		/// fa-angle-double-up
		/// </summary>
		public static string FaAngleDoubleUp = '\uF102'.ToString();
		/// <summary>
		/// fa-angle-down
		/// </summary>
		public static string FaAngleDown = '\uF107'.ToString();
		/// <summary>
		/// fa-angle-left
		/// </summary>
		public static string FaAngleLeft = '\uF104'.ToString();
		/// <summary>
		/// fa-angle-right
		/// </summary>
		public static string FaAngleRight = '\uF105'.ToString();
		/// <summary>
		/// fa-angle-up
		/// </summary>
		public static string FaAngleUp = '\uF106'.ToString();
		/// <summary>
		/// fa-apple
		/// </summary>
		public static string FaApple = '\uF179'.ToString();
		/// <summary>
		/// fa-archive
		/// </summary>
		public static string FaArchive = '\uF187'.ToString();
		/// <summary>
		/// fa-area-chart
		/// </summary>
		public static string FaAreaChart = '\uF1fe'.ToString();
		/// <summary>
		/// fa-arrow-circle-down
		/// </summary>
		public static string FaArrowCircleDown = '\uF0ab'.ToString();
		/// <summary>
		/// fa-arrow-circle-left
		/// </summary>
		public static string FaArrowCircleLeft = '\uF0a8'.ToString();
		/// <summary>
		/// fa-arrow-circle-o-down
		/// </summary>
		public static string FaArrowCircleODown = '\uF01a'.ToString();
		/// <summary>
		/// fa-arrow-circle-o-left
		/// </summary>
		public static string FaArrowCircleOLeft = '\uF190'.ToString();
		/// <summary>
		/// fa-arrow-circle-o-right
		/// </summary>
		public static string FaArrowCircleORight = '\uF18e'.ToString();
		/// <summary>
		/// fa-arrow-circle-o-up
		/// </summary>
		public static string FaArrowCircleOUp = '\uF01b'.ToString();
		/// <summary>
		/// fa-arrow-circle-right
		/// </summary>
		public static string FaArrowCircleRight = '\uF0a9'.ToString();
		/// <summary>
		/// fa-arrow-circle-up
		/// </summary>
		public static string FaArrowCircleUp = '\uF0aa'.ToString();
		/// <summary>
		/// fa-arrow-down
		/// </summary>
		public static string FaArrowDown = '\uF063'.ToString();
		/// <summary>
		/// fa-arrow-left
		/// </summary>
		public static string FaArrowLeft = '\uF060'.ToString();
		/// <summary>
		/// fa-arrow-right
		/// </summary>
		public static string FaArrowRight = '\uF061'.ToString();
		/// <summary>
		/// fa-arrow-up
		/// </summary>
		public static string FaArrowUp = '\uF062'.ToString();
		/// <summary>
		/// fa-arrows
		/// </summary>
		public static string FaArrows = '\uF047'.ToString();
		/// <summary>
		/// fa-arrows-alt
		/// </summary>
		public static string FaArrowsAlt = '\uF0b2'.ToString();
		/// <summary>
		/// fa-arrows-h
		/// </summary>
		public static string FaArrowsH = '\uF07e'.ToString();
		/// <summary>
		/// fa-arrows-v
		/// </summary>
		public static string FaArrowsV = '\uF07d'.ToString();
		/// <summary>
		/// fa-asl-interpreting
		/// </summary>
		public static string FaAslInterpreting = '\uF2a3'.ToString();
		/// <summary>
		/// fa-assistive-listening-systems
		/// </summary>
		public static string FaAssistiveListeningSystems = '\uF2a2'.ToString();
		/// <summary>
		/// fa-asterisk
		/// </summary>
		public static string FaAsterisk = '\uF069'.ToString();
		/// <summary>
		/// fa-at
		/// </summary>
		public static string FaAt = '\uF1fa'.ToString();
		/// <summary>
		/// fa-audio-description
		/// </summary>
		public static string FaAudioDescription = '\uF29e'.ToString();
		/// <summary>
		/// fa-automobile
		/// </summary>
		public static string FaAutomobile = '\uF1b9'.ToString();
		/// <summary>
		/// fa-backward
		/// </summary>
		public static string FaBackward = '\uF04a'.ToString();
		/// <summary>
		/// fa-balance-scale
		/// </summary>
		public static string FaBalanceScale = '\uF24e'.ToString();
		/// <summary>
		/// fa-ban
		/// </summary>
		public static string FaBan = '\uF05e'.ToString();
		/// <summary>
		/// fa-bank
		/// </summary>
		public static string FaBank = '\uF19c'.ToString();
		/// <summary>
		/// fa-bar-chart
		/// </summary>
		public static string FaBarChart = '\uF080'.ToString();
		/// <summary>
		/// fa-bar-chart-o
		/// </summary>
		public static string FaBarChartO = '\uF080'.ToString();
		/// <summary>
		/// fa-barcode
		/// </summary>
		public static string FaBarcode = '\uF02a'.ToString();
		/// <summary>
		/// fa-bars
		/// </summary>
		public static string FaBars = '\uF0c9'.ToString();
		/// <summary>
		/// fa-battery-0
		/// </summary>
		public static string FaBattery0 = '\uF244'.ToString();
		/// <summary>
		/// fa-battery-1
		/// </summary>
		public static string FaBattery1 = '\uF243'.ToString();
		/// <summary>
		/// fa-battery-2
		/// </summary>
		public static string FaBattery2 = '\uF242'.ToString();
		/// <summary>
		/// fa-battery-3
		/// </summary>
		public static string FaBattery3 = '\uF241'.ToString();
		/// <summary>
		/// fa-battery-4
		/// </summary>
		public static string FaBattery4 = '\uF240'.ToString();
		/// <summary>
		/// fa-battery-empty
		/// </summary>
		public static string FaBatteryEmpty = '\uF244'.ToString();
		/// <summary>
		/// fa-battery-full
		/// </summary>
		public static string FaBatteryFull = '\uF240'.ToString();
		/// <summary>
		/// fa-battery-half
		/// </summary>
		public static string FaBatteryHalf = '\uF242'.ToString();
		/// <summary>
		/// fa-battery-quarter
		/// </summary>
		public static string FaBatteryQuarter = '\uF243'.ToString();
		/// <summary>
		/// fa-battery-three-quarters
		/// </summary>
		public static string FaBatteryThreeQuarters = '\uF241'.ToString();
		/// <summary>
		/// fa-bed
		/// </summary>
		public static string FaBed = '\uF236'.ToString();
		/// <summary>
		/// fa-beer
		/// </summary>
		public static string FaBeer = '\uF0fc'.ToString();
		/// <summary>
		/// fa-behance
		/// </summary>
		public static string FaBehance = '\uF1b4'.ToString();
		/// <summary>
		/// fa-behance-square
		/// </summary>
		public static string FaBehanceSquare = '\uF1b5'.ToString();
		/// <summary>
		/// fa-bell
		/// </summary>
		public static string FaBell = '\uF0f3'.ToString();
		/// <summary>
		/// fa-bell-o
		/// </summary>
		public static string FaBellO = '\uF0a2'.ToString();
		/// <summary>
		/// fa-bell-slash
		/// </summary>
		public static string FaBellSlash = '\uF1f6'.ToString();
		/// <summary>
		/// fa-bell-slash-o
		/// </summary>
		public static string FaBellSlashO = '\uF1f7'.ToString();
		/// <summary>
		/// fa-bicycle
		/// </summary>
		public static string FaBicycle = '\uF206'.ToString();
		/// <summary>
		/// fa-binoculars
		/// </summary>
		public static string FaBinoculars = '\uF1e5'.ToString();
		/// <summary>
		/// fa-birthday-cake
		/// </summary>
		public static string FaBirthdayCake = '\uF1fd'.ToString();
		/// <summary>
		/// fa-bitbucket
		/// </summary>
		public static string FaBitbucket = '\uF171'.ToString();
		/// <summary>
		/// fa-bitbucket-square
		/// </summary>
		public static string FaBitbucketSquare = '\uF172'.ToString();
		/// <summary>
		/// fa-bitcoin
		/// </summary>
		public static string FaBitcoin = '\uF15a'.ToString();
		/// <summary>
		/// fa-black-tie
		/// </summary>
		public static string FaBlackTie = '\uF27e'.ToString();
		/// <summary>
		/// fa-blind
		/// </summary>
		public static string FaBlind = '\uF29d'.ToString();
		/// <summary>
		/// fa-bluetooth
		/// </summary>
		public static string FaBluetooth = '\uF293'.ToString();
		/// <summary>
		/// fa-bluetooth-b
		/// </summary>
		public static string FaBluetoothB = '\uF294'.ToString();
		/// <summary>
		/// fa-bold
		/// </summary>
		public static string FaBold = '\uF032'.ToString();
		/// <summary>
		/// fa-bolt
		/// </summary>
		public static string FaBolt = '\uF0e7'.ToString();
		/// <summary>
		/// fa-bomb
		/// </summary>
		public static string FaBomb = '\uF1e2'.ToString();
		/// <summary>
		/// fa-book
		/// </summary>
		public static string FaBook = '\uF02d'.ToString();
		/// <summary>
		/// fa-bookmark
		/// </summary>
		public static string FaBookmark = '\uF02e'.ToString();
		/// <summary>
		/// fa-bookmark-o
		/// </summary>
		public static string FaBookmarkO = '\uF097'.ToString();
		/// <summary>
		/// fa-braille
		/// </summary>
		public static string FaBraille = '\uF2a1'.ToString();
		/// <summary>
		/// fa-briefcase
		/// </summary>
		public static string FaBriefcase = '\uF0b1'.ToString();
		/// <summary>
		/// fa-btc
		/// </summary>
		public static string FaBtc = '\uF15a'.ToString();
		/// <summary>
		/// fa-bug
		/// </summary>
		public static string FaBug = '\uF188'.ToString();
		/// <summary>
		/// fa-building
		/// </summary>
		public static string FaBuilding = '\uF1ad'.ToString();
		/// <summary>
		/// fa-building-o
		/// </summary>
		public static string FaBuildingO = '\uF0f7'.ToString();
		/// <summary>
		/// fa-bullhorn
		/// </summary>
		public static string FaBullhorn = '\uF0a1'.ToString();
		/// <summary>
		/// fa-bullseye
		/// </summary>
		public static string FaBullseye = '\uF140'.ToString();
		/// <summary>
		/// fa-bus
		/// </summary>
		public static string FaBus = '\uF207'.ToString();
		/// <summary>
		/// fa-buysellads
		/// </summary>
		public static string FaBuysellads = '\uF20d'.ToString();
		/// <summary>
		/// fa-cab
		/// </summary>
		public static string FaCab = '\uF1ba'.ToString();
		/// <summary>
		/// fa-calculator
		/// </summary>
		public static string FaCalculator = '\uF1ec'.ToString();
		/// <summary>
		/// fa-calendar
		/// </summary>
		public static string FaCalendar = '\uF073'.ToString();
		/// <summary>
		/// fa-calendar-check-o
		/// </summary>
		public static string FaCalendarCheckO = '\uF274'.ToString();
		/// <summary>
		/// fa-calendar-minus-o
		/// </summary>
		public static string FaCalendarMinusO = '\uF272'.ToString();
		/// <summary>
		/// fa-calendar-o
		/// </summary>
		public static string FaCalendarO = '\uF133'.ToString();
		/// <summary>
		/// fa-calendar-plus-o
		/// </summary>
		public static string FaCalendarPlusO = '\uF271'.ToString();
		/// <summary>
		/// fa-calendar-times-o
		/// </summary>
		public static string FaCalendarTimesO = '\uF273'.ToString();
		/// <summary>
		/// fa-camera
		/// </summary>
		public static string FaCamera = '\uF030'.ToString();
		/// <summary>
		/// fa-camera-retro
		/// </summary>
		public static string FaCameraRetro = '\uF083'.ToString();
		/// <summary>
		/// fa-car
		/// </summary>
		public static string FaCar = '\uF1b9'.ToString();
		/// <summary>
		/// fa-caret-down
		/// </summary>
		public static string FaCaretDown = '\uF0d7'.ToString();
		/// <summary>
		/// fa-caret-left
		/// </summary>
		public static string FaCaretLeft = '\uF0d9'.ToString();
		/// <summary>
		/// fa-caret-right
		/// </summary>
		public static string FaCaretRight = '\uF0da'.ToString();
		/// <summary>
		/// fa-caret-square-o-down
		/// </summary>
		public static string FaCaretSquareODown = '\uF150'.ToString();
		/// <summary>
		/// fa-caret-square-o-left
		/// </summary>
		public static string FaCaretSquareOLeft = '\uF191'.ToString();
		/// <summary>
		/// fa-caret-square-o-right
		/// </summary>
		public static string FaCaretSquareORight = '\uF152'.ToString();
		/// <summary>
		/// fa-caret-square-o-up
		/// </summary>
		public static string FaCaretSquareOUp = '\uF151'.ToString();
		/// <summary>
		/// fa-caret-up
		/// </summary>
		public static string FaCaretUp = '\uF0d8'.ToString();
		/// <summary>
		/// fa-cart-arrow-down
		/// </summary>
		public static string FaCartArrowDown = '\uF218'.ToString();
		/// <summary>
		/// fa-cart-plus
		/// </summary>
		public static string FaCartPlus = '\uF217'.ToString();
		/// <summary>
		/// fa-cc
		/// </summary>
		public static string FaCc = '\uF20a'.ToString();
		/// <summary>
		/// fa-cc-amex
		/// </summary>
		public static string FaCcAmex = '\uF1f3'.ToString();
		/// <summary>
		/// fa-cc-diners-club
		/// </summary>
		public static string FaCcDinersClub = '\uF24c'.ToString();
		/// <summary>
		/// fa-cc-discover
		/// </summary>
		public static string FaCcDiscover = '\uF1f2'.ToString();
		/// <summary>
		/// fa-cc-jcb
		/// </summary>
		public static string FaCcJcb = '\uF24b'.ToString();
		/// <summary>
		/// fa-cc-mastercard
		/// </summary>
		public static string FaCcMastercard = '\uF1f1'.ToString();
		/// <summary>
		/// fa-cc-paypal
		/// </summary>
		public static string FaCcPaypal = '\uF1f4'.ToString();
		/// <summary>
		/// fa-cc-stripe
		/// </summary>
		public static string FaCcStripe = '\uF1f5'.ToString();
		/// <summary>
		/// fa-cc-visa
		/// </summary>
		public static string FaCcVisa = '\uF1f0'.ToString();
		/// <summary>
		/// fa-certificate
		/// </summary>
		public static string FaCertificate = '\uF0a3'.ToString();
		/// <summary>
		/// fa-chain
		/// </summary>
		public static string FaChain = '\uF0c1'.ToString();
		/// <summary>
		/// fa-chain-broken
		/// </summary>
		public static string FaChainBroken = '\uF127'.ToString();
		/// <summary>
		/// fa-check
		/// </summary>
		public static string FaCheck = '\uF00c'.ToString();
		/// <summary>
		/// fa-check-circle
		/// </summary>
		public static string FaCheckCircle = '\uF058'.ToString();
		/// <summary>
		/// fa-check-circle-o
		/// </summary>
		public static string FaCheckCircleO = '\uF05d'.ToString();
		/// <summary>
		/// fa-check-square
		/// </summary>
		public static string FaCheckSquare = '\uF14a'.ToString();
		/// <summary>
		/// fa-check-square-o
		/// </summary>
		public static string FaCheckSquareO = '\uF046'.ToString();
		/// <summary>
		/// fa-chevron-circle-down
		/// </summary>
		public static string FaChevronCircleDown = '\uF13a'.ToString();
		/// <summary>
		/// fa-chevron-circle-left
		/// </summary>
		public static string FaChevronCircleLeft = '\uF137'.ToString();
		/// <summary>
		/// fa-chevron-circle-right
		/// </summary>
		public static string FaChevronCircleRight = '\uF138'.ToString();
		/// <summary>
		/// fa-chevron-circle-up
		/// </summary>
		public static string FaChevronCircleUp = '\uF139'.ToString();
		/// <summary>
		/// fa-chevron-down
		/// </summary>
		public static string FaChevronDown = '\uF078'.ToString();
		/// <summary>
		/// fa-chevron-left
		/// </summary>
		public static string FaChevronLeft = '\uF053'.ToString();
		/// <summary>
		/// fa-chevron-right
		/// </summary>
		public static string FaChevronRight = '\uF054'.ToString();
		/// <summary>
		/// fa-chevron-up
		/// </summary>
		public static string FaChevronUp = '\uF077'.ToString();
		/// <summary>
		/// fa-child
		/// </summary>
		public static string FaChild = '\uF1ae'.ToString();
		/// <summary>
		/// fa-chrome
		/// </summary>
		public static string FaChrome = '\uF268'.ToString();
		/// <summary>
		/// fa-circle
		/// </summary>
		public static string FaCircle = '\uF111'.ToString();
		/// <summary>
		/// fa-circle-o
		/// </summary>
		public static string FaCircleO = '\uF10c'.ToString();
		/// <summary>
		/// fa-circle-o-notch
		/// </summary>
		public static string FaCircleONotch = '\uF1ce'.ToString();
		/// <summary>
		/// fa-circle-thin
		/// </summary>
		public static string FaCircleThin = '\uF1db'.ToString();
		/// <summary>
		/// fa-clipboard
		/// </summary>
		public static string FaClipboard = '\uF0ea'.ToString();
		/// <summary>
		/// fa-clock-o
		/// </summary>
		public static string FaClockO = '\uF017'.ToString();
		/// <summary>
		/// fa-clone
		/// </summary>
		public static string FaClone = '\uF24d'.ToString();
		/// <summary>
		/// fa-close
		/// </summary>
		public static string FaClose = '\uF00d'.ToString();
		/// <summary>
		/// fa-cloud
		/// </summary>
		public static string FaCloud = '\uF0c2'.ToString();
		/// <summary>
		/// fa-cloud-download
		/// </summary>
		public static string FaCloudDownload = '\uF0ed'.ToString();
		/// <summary>
		/// fa-cloud-upload
		/// </summary>
		public static string FaCloudUpload = '\uF0ee'.ToString();
		/// <summary>
		/// fa-cny
		/// </summary>
		public static string FaCny = '\uF157'.ToString();
		/// <summary>
		/// fa-code
		/// </summary>
		public static string FaCode = '\uF121'.ToString();
		/// <summary>
		/// fa-code-fork
		/// </summary>
		public static string FaCodeFork = '\uF126'.ToString();
		/// <summary>
		/// fa-codepen
		/// </summary>
		public static string FaCodepen = '\uF1cb'.ToString();
		/// <summary>
		/// fa-codiepie
		/// </summary>
		public static string FaCodiepie = '\uF284'.ToString();
		/// <summary>
		/// fa-coffee
		/// </summary>
		public static string FaCoffee = '\uF0f4'.ToString();
		/// <summary>
		/// fa-cog
		/// </summary>
		public static string FaCog = '\uF013'.ToString();
		/// <summary>
		/// fa-cogs
		/// </summary>
		public static string FaCogs = '\uF085'.ToString();
		/// <summary>
		/// fa-columns
		/// </summary>
		public static string FaColumns = '\uF0db'.ToString();
		/// <summary>
		/// fa-comment
		/// </summary>
		public static string FaComment = '\uF075'.ToString();
		/// <summary>
		/// fa-comment-o
		/// </summary>
		public static string FaCommentO = '\uF0e5'.ToString();
		/// <summary>
		/// fa-commenting
		/// </summary>
		public static string FaCommenting = '\uF27a'.ToString();
		/// <summary>
		/// fa-commenting-o
		/// </summary>
		public static string FaCommentingO = '\uF27b'.ToString();
		/// <summary>
		/// fa-comments
		/// </summary>
		public static string FaComments = '\uF086'.ToString();
		/// <summary>
		/// fa-comments-o
		/// </summary>
		public static string FaCommentsO = '\uF0e6'.ToString();
		/// <summary>
		/// fa-compass
		/// </summary>
		public static string FaCompass = '\uF14e'.ToString();
		/// <summary>
		/// fa-compress
		/// </summary>
		public static string FaCompress = '\uF066'.ToString();
		/// <summary>
		/// fa-connectdevelop
		/// </summary>
		public static string FaConnectdevelop = '\uF20e'.ToString();
		/// <summary>
		/// fa-contao
		/// </summary>
		public static string FaContao = '\uF26d'.ToString();
		/// <summary>
		/// fa-copy
		/// </summary>
		public static string FaCopy = '\uF0c5'.ToString();
		/// <summary>
		/// fa-copyright
		/// </summary>
		public static string FaCopyright = '\uF1f9'.ToString();
		/// <summary>
		/// fa-creative-commons
		/// </summary>
		public static string FaCreativeCommons = '\uF25e'.ToString();
		/// <summary>
		/// fa-credit-card
		/// </summary>
		public static string FaCreditCard = '\uF09d'.ToString();
		/// <summary>
		/// fa-credit-card-alt
		/// </summary>
		public static string FaCreditCardAlt = '\uF283'.ToString();
		/// <summary>
		/// fa-crop
		/// </summary>
		public static string FaCrop = '\uF125'.ToString();
		/// <summary>
		/// fa-crosshairs
		/// </summary>
		public static string FaCrosshairs = '\uF05b'.ToString();
		/// <summary>
		/// fa-css3
		/// </summary>
		public static string FaCss3 = '\uF13c'.ToString();
		/// <summary>
		/// fa-cube
		/// </summary>
		public static string FaCube = '\uF1b2'.ToString();
		/// <summary>
		/// fa-cubes
		/// </summary>
		public static string FaCubes = '\uF1b3'.ToString();
		/// <summary>
		/// fa-cut
		/// </summary>
		public static string FaCut = '\uF0c4'.ToString();
		/// <summary>
		/// fa-cutlery
		/// </summary>
		public static string FaCutlery = '\uF0f5'.ToString();
		/// <summary>
		/// fa-dashboard
		/// </summary>
		public static string FaDashboard = '\uF0e4'.ToString();
		/// <summary>
		/// fa-dashcube
		/// </summary>
		public static string FaDashcube = '\uF210'.ToString();
		/// <summary>
		/// fa-database
		/// </summary>
		public static string FaDatabase = '\uF1c0'.ToString();
		/// <summary>
		/// fa-deaf
		/// </summary>
		public static string FaDeaf = '\uF2a4'.ToString();
		/// <summary>
		/// fa-deafness
		/// </summary>
		public static string FaDeafness = '\uF2a4'.ToString();
		/// <summary>
		/// fa-dedent
		/// </summary>
		public static string FaDedent = '\uF03b'.ToString();
		/// <summary>
		/// fa-delicious
		/// </summary>
		public static string FaDelicious = '\uF1a5'.ToString();
		/// <summary>
		/// fa-desktop
		/// </summary>
		public static string FaDesktop = '\uF108'.ToString();
		/// <summary>
		/// fa-deviantart
		/// </summary>
		public static string FaDeviantart = '\uF1bd'.ToString();
		/// <summary>
		/// fa-diamond
		/// </summary>
		public static string FaDiamond = '\uF219'.ToString();
		/// <summary>
		/// fa-digg
		/// </summary>
		public static string FaDigg = '\uF1a6'.ToString();
		/// <summary>
		/// fa-dollar
		/// </summary>
		public static string FaDollar = '\uF155'.ToString();
		/// <summary>
		/// fa-dot-circle-o
		/// </summary>
		public static string FaDotCircleO = '\uF192'.ToString();
		/// <summary>
		/// fa-download
		/// </summary>
		public static string FaDownload = '\uF019'.ToString();
		/// <summary>
		/// fa-dribbble
		/// </summary>
		public static string FaDribbble = '\uF17d'.ToString();
		/// <summary>
		/// fa-dropbox
		/// </summary>
		public static string FaDropbox = '\uF16b'.ToString();
		/// <summary>
		/// fa-drupal
		/// </summary>
		public static string FaDrupal = '\uF1a9'.ToString();
		/// <summary>
		/// fa-edge
		/// </summary>
		public static string FaEdge = '\uF282'.ToString();
		/// <summary>
		/// fa-edit
		/// </summary>
		public static string FaEdit = '\uF044'.ToString();
		/// <summary>
		/// fa-eject
		/// </summary>
		public static string FaEject = '\uF052'.ToString();
		/// <summary>
		/// fa-ellipsis-h
		/// </summary>
		public static string FaEllipsisH = '\uF141'.ToString();
		/// <summary>
		/// fa-ellipsis-v
		/// </summary>
		public static string FaEllipsisV = '\uF142'.ToString();
		/// <summary>
		/// fa-empire
		/// </summary>
		public static string FaEmpire = '\uF1d1'.ToString();
		/// <summary>
		/// fa-envelope
		/// </summary>
		public static string FaEnvelope = '\uF0e0'.ToString();
		/// <summary>
		/// fa-envelope-o
		/// </summary>
		public static string FaEnvelopeO = '\uF003'.ToString();
		/// <summary>
		/// fa-envelope-square
		/// </summary>
		public static string FaEnvelopeSquare = '\uF199'.ToString();
		/// <summary>
		/// fa-envira
		/// </summary>
		public static string FaEnvira = '\uF299'.ToString();
		/// <summary>
		/// fa-eraser
		/// </summary>
		public static string FaEraser = '\uF12d'.ToString();
		/// <summary>
		/// fa-eur
		/// </summary>
		public static string FaEur = '\uF153'.ToString();
		/// <summary>
		/// fa-euro
		/// </summary>
		public static string FaEuro = '\uF153'.ToString();
		/// <summary>
		/// fa-exchange
		/// </summary>
		public static string FaExchange = '\uF0ec'.ToString();
		/// <summary>
		/// fa-exclamation
		/// </summary>
		public static string FaExclamation = '\uF12a'.ToString();
		/// <summary>
		/// fa-exclamation-circle
		/// </summary>
		public static string FaExclamationCircle = '\uF06a'.ToString();
		/// <summary>
		/// fa-exclamation-triangle
		/// </summary>
		public static string FaExclamationTriangle = '\uF071'.ToString();
		/// <summary>
		/// fa-expand
		/// </summary>
		public static string FaExpand = '\uF065'.ToString();
		/// <summary>
		/// fa-expeditedssl
		/// </summary>
		public static string FaExpeditedssl = '\uF23e'.ToString();
		/// <summary>
		/// fa-external-link
		/// </summary>
		public static string FaExternalLink = '\uF08e'.ToString();
		/// <summary>
		/// fa-external-link-square
		/// </summary>
		public static string FaExternalLinkSquare = '\uF14c'.ToString();
		/// <summary>
		/// fa-eye
		/// </summary>
		public static string FaEye = '\uF06e'.ToString();
		/// <summary>
		/// fa-eye-slash
		/// </summary>
		public static string FaEyeSlash = '\uF070'.ToString();
		/// <summary>
		/// fa-eyedropper
		/// </summary>
		public static string FaEyedropper = '\uF1fb'.ToString();
		/// <summary>
		/// fa-fa
		/// </summary>
		public static string FaFa = '\uF2B4'.ToString();
        /// <summary>
        /// fa-facebook
        /// </summary>
        public static string FaFacebook = '\uF09a'.ToString();
		/// <summary>
		/// fa-facebook-f
		/// </summary>
		public static string FaFacebookF = '\uF09a'.ToString();
		/// <summary>
		/// fa-facebook-official
		/// </summary>
		public static string FaFacebookOfficial = '\uF230'.ToString();
		/// <summary>
		/// fa-facebook-square
		/// </summary>
		public static string FaFacebookSquare = '\uF082'.ToString();
		/// <summary>
		/// fa-fast-backward
		/// </summary>
		public static string FaFastBackward = '\uF049'.ToString();
		/// <summary>
		/// fa-fast-forward
		/// </summary>
		public static string FaFastForward = '\uF050'.ToString();
		/// <summary>
		/// fa-fax
		/// </summary>
		public static string FaFax = '\uF1ac'.ToString();
		/// <summary>
		/// fa-feed
		/// </summary>
		public static string FaFeed = '\uF09e'.ToString();
		/// <summary>
		/// fa-female
		/// </summary>
		public static string FaFemale = '\uF182'.ToString();
		/// <summary>
		/// fa-fighter-jet
		/// </summary>
		public static string FaFighterJet = '\uF0fb'.ToString();
		/// <summary>
		/// fa-file
		/// </summary>
		public static string FaFile = '\uF15b'.ToString();
		/// <summary>
		/// fa-file-archive-o
		/// </summary>
		public static string FaFileArchiveO = '\uF1c6'.ToString();
		/// <summary>
		/// fa-file-audio-o
		/// </summary>
		public static string FaFileAudioO = '\uF1c7'.ToString();
		/// <summary>
		/// fa-file-code-o
		/// </summary>
		public static string FaFileCodeO = '\uF1c9'.ToString();
		/// <summary>
		/// fa-file-excel-o
		/// </summary>
		public static string FaFileExcelO = '\uF1c3'.ToString();
		/// <summary>
		/// fa-file-image-o
		/// </summary>
		public static string FaFileImageO = '\uF1c5'.ToString();
		/// <summary>
		/// fa-file-movie-o
		/// </summary>
		public static string FaFileMovieO = '\uF1c8'.ToString();
		/// <summary>
		/// fa-file-o
		/// </summary>
		public static string FaFileO = '\uF016'.ToString();
		/// <summary>
		/// fa-file-pdf-o
		/// </summary>
		public static string FaFilePdfO = '\uF1c1'.ToString();
		/// <summary>
		/// fa-file-photo-o
		/// </summary>
		public static string FaFilePhotoO = '\uF1c5'.ToString();
		/// <summary>
		/// fa-file-picture-o
		/// </summary>
		public static string FaFilePictureO = '\uF1c5'.ToString();
		/// <summary>
		/// fa-file-powerpoint-o
		/// </summary>
		public static string FaFilePowerpointO = '\uF1c4'.ToString();
		/// <summary>
		/// fa-file-sound-o
		/// </summary>
		public static string FaFileSoundO = '\uF1c7'.ToString();
		/// <summary>
		/// fa-file-text
		/// </summary>
		public static string FaFileText = '\uF15c'.ToString();
		/// <summary>
		/// fa-file-text-o
		/// </summary>
		public static string FaFileTextO = '\uF0f6'.ToString();
		/// <summary>
		/// fa-file-video-o
		/// </summary>
		public static string FaFileVideoO = '\uF1c8'.ToString();
		/// <summary>
		/// fa-file-word-o
		/// </summary>
		public static string FaFileWordO = '\uF1c2'.ToString();
		/// <summary>
		/// fa-file-zip-o
		/// </summary>
		public static string FaFileZipO = '\uF1c6'.ToString();
		/// <summary>
		/// fa-files-o
		/// </summary>
		public static string FaFilesO = '\uF0c5'.ToString();
		/// <summary>
		/// fa-film
		/// </summary>
		public static string FaFilm = '\uF008'.ToString();
		/// <summary>
		/// fa-filter
		/// </summary>
		public static string FaFilter = '\uF0b0'.ToString();
		/// <summary>
		/// fa-fire
		/// </summary>
		public static string FaFire = '\uF06d'.ToString();
		/// <summary>
		/// fa-fire-extinguisher
		/// </summary>
		public static string FaFireExtinguisher = '\uF134'.ToString();
		/// <summary>
		/// fa-firefox
		/// </summary>
		public static string FaFirefox = '\uF269'.ToString();
		/// <summary>
		/// fa-first-order
		/// </summary>
		public static string FaFirstOrder = '\uF2b0'.ToString();
		/// <summary>
		/// fa-flag
		/// </summary>
		public static string FaFlag = '\uF024'.ToString();
		/// <summary>
		/// fa-flag-checkered
		/// </summary>
		public static string FaFlagCheckered = '\uF11e'.ToString();
		/// <summary>
		/// fa-flag-o
		/// </summary>
		public static string FaFlagO = '\uF11d'.ToString();
		/// <summary>
		/// fa-flash
		/// </summary>
		public static string FaFlash = '\uF0e7'.ToString();
		/// <summary>
		/// fa-flask
		/// </summary>
		public static string FaFlask = '\uF0c3'.ToString();
		/// <summary>
		/// fa-flickr
		/// </summary>
		public static string FaFlickr = '\uF16e'.ToString();
		/// <summary>
		/// fa-floppy-o
		/// </summary>
		public static string FaFloppyO = '\uF0c7'.ToString();
		/// <summary>
		/// fa-folder
		/// </summary>
		public static string FaFolder = '\uF07b'.ToString();
		/// <summary>
		/// fa-folder-o
		/// </summary>
		public static string FaFolderO = '\uF114'.ToString();
		/// <summary>
		/// fa-folder-open
		/// </summary>
		public static string FaFolderOpen = '\uF07c'.ToString();
		/// <summary>
		/// fa-folder-open-o
		/// </summary>
		public static string FaFolderOpenO = '\uF115'.ToString();
		/// <summary>
		/// fa-font
		/// </summary>
		public static string FaFont = '\uF031'.ToString();
		/// <summary>
		/// fa-font-awesome
		/// </summary>
		public static string FaFontAwesome = '\uF2b4'.ToString();
		/// <summary>
		/// fa-fonticons
		/// </summary>
		public static string FaFonticons = '\uF280'.ToString();
		/// <summary>
		/// fa-fort-awesome
		/// </summary>
		public static string FaFortAwesome = '\uF286'.ToString();
		/// <summary>
		/// fa-forumbee
		/// </summary>
		public static string FaForumbee = '\uF211'.ToString();
		/// <summary>
		/// fa-forward
		/// </summary>
		public static string FaForward = '\uF04e'.ToString();
		/// <summary>
		/// fa-foursquare
		/// </summary>
		public static string FaFoursquare = '\uF180'.ToString();
		/// <summary>
		/// fa-frown-o
		/// </summary>
		public static string FaFrownO = '\uF119'.ToString();
		/// <summary>
		/// fa-futbol-o
		/// </summary>
		public static string FaFutbolO = '\uF1e3'.ToString();
		/// <summary>
		/// fa-gamepad
		/// </summary>
		public static string FaGamepad = '\uF11b'.ToString();
		/// <summary>
		/// fa-gavel
		/// </summary>
		public static string FaGavel = '\uF0e3'.ToString();
		/// <summary>
		/// fa-gbp
		/// </summary>
		public static string FaGbp = '\uF154'.ToString();
		/// <summary>
		/// fa-ge
		/// </summary>
		public static string FaGe = '\uF1d1'.ToString();
		/// <summary>
		/// fa-gear
		/// </summary>
		public static string FaGear = '\uF013'.ToString();
		/// <summary>
		/// fa-gears
		/// </summary>
		public static string FaGears = '\uF085'.ToString();
		/// <summary>
		/// fa-genderless
		/// </summary>
		public static string FaGenderless = '\uF22d'.ToString();
		/// <summary>
		/// fa-get-pocket
		/// </summary>
		public static string FaGetPocket = '\uF265'.ToString();
		/// <summary>
		/// fa-gg
		/// </summary>
		public static string FaGg = '\uF260'.ToString();
		/// <summary>
		/// fa-gg-circle
		/// </summary>
		public static string FaGgCircle = '\uF261'.ToString();
		/// <summary>
		/// fa-gift
		/// </summary>
		public static string FaGift = '\uF06b'.ToString();
		/// <summary>
		/// fa-git
		/// </summary>
		public static string FaGit = '\uF1d3'.ToString();
		/// <summary>
		/// fa-git-square
		/// </summary>
		public static string FaGitSquare = '\uF1d2'.ToString();
		/// <summary>
		/// fa-github
		/// </summary>
		public static string FaGithub = '\uF09b'.ToString();
		/// <summary>
		/// fa-github-alt
		/// </summary>
		public static string FaGithubAlt = '\uF113'.ToString();
		/// <summary>
		/// fa-github-square
		/// </summary>
		public static string FaGithubSquare = '\uF092'.ToString();
		/// <summary>
		/// fa-gitlab
		/// </summary>
		public static string FaGitlab = '\uF296'.ToString();
		/// <summary>
		/// fa-gittip
		/// </summary>
		public static string FaGittip = '\uF184'.ToString();
		/// <summary>
		/// fa-glass
		/// </summary>
		public static string FaGlass = '\uF000'.ToString();
		/// <summary>
		/// fa-glide
		/// </summary>
		public static string FaGlide = '\uF2a5'.ToString();
		/// <summary>
		/// fa-glide-g
		/// </summary>
		public static string FaGlideG = '\uF2a6'.ToString();
		/// <summary>
		/// fa-globe
		/// </summary>
		public static string FaGlobe = '\uF0ac'.ToString();
		/// <summary>
		/// fa-google
		/// </summary>
		public static string FaGoogle = '\uF1a0'.ToString();
		/// <summary>
		/// fa-google-plus
		/// </summary>
		public static string FaGooglePlus = '\uF0d5'.ToString();
		/// <summary>
		/// fa-google-plus-circle
		/// </summary>
		public static string FaGooglePlusCircle = '\uF2b3'.ToString();
		/// <summary>
		/// fa-google-plus-official
		/// </summary>
		public static string FaGooglePlusOfficial = '\uF2b3'.ToString();
		/// <summary>
		/// fa-google-plus-square
		/// </summary>
		public static string FaGooglePlusSquare = '\uF0d4'.ToString();
		/// <summary>
		/// fa-google-wallet
		/// </summary>
		public static string FaGoogleWallet = '\uF1ee'.ToString();
		/// <summary>
		/// fa-graduation-cap
		/// </summary>
		public static string FaGraduationCap = '\uF19d'.ToString();
		/// <summary>
		/// fa-gratipay
		/// </summary>
		public static string FaGratipay = '\uF184'.ToString();
		/// <summary>
		/// fa-group
		/// </summary>
		public static string FaGroup = '\uF0c0'.ToString();
		/// <summary>
		/// fa-h-square
		/// </summary>
		public static string FaHSquare = '\uF0fd'.ToString();
		/// <summary>
		/// fa-hacker-news
		/// </summary>
		public static string FaHackerNews = '\uF1d4'.ToString();
		/// <summary>
		/// fa-hand-grab-o
		/// </summary>
		public static string FaHandGrabO = '\uF255'.ToString();
		/// <summary>
		/// fa-hand-lizard-o
		/// </summary>
		public static string FaHandLizardO = '\uF258'.ToString();
		/// <summary>
		/// fa-hand-o-down
		/// </summary>
		public static string FaHandODown = '\uF0a7'.ToString();
		/// <summary>
		/// fa-hand-o-left
		/// </summary>
		public static string FaHandOLeft = '\uF0a5'.ToString();
		/// <summary>
		/// fa-hand-o-right
		/// </summary>
		public static string FaHandORight = '\uF0a4'.ToString();
		/// <summary>
		/// fa-hand-o-up
		/// </summary>
		public static string FaHandOUp = '\uF0a6'.ToString();
		/// <summary>
		/// fa-hand-paper-o
		/// </summary>
		public static string FaHandPaperO = '\uF256'.ToString();
		/// <summary>
		/// fa-hand-peace-o
		/// </summary>
		public static string FaHandPeaceO = '\uF25b'.ToString();
		/// <summary>
		/// fa-hand-pointer-o
		/// </summary>
		public static string FaHandPointerO = '\uF25a'.ToString();
		/// <summary>
		/// fa-hand-rock-o
		/// </summary>
		public static string FaHandRockO = '\uF255'.ToString();
		/// <summary>
		/// fa-hand-scissors-o
		/// </summary>
		public static string FaHandScissorsO = '\uF257'.ToString();
		/// <summary>
		/// fa-hand-spock-o
		/// </summary>
		public static string FaHandSpockO = '\uF259'.ToString();
		/// <summary>
		/// fa-hand-stop-o
		/// </summary>
		public static string FaHandStopO = '\uF256'.ToString();
		/// <summary>
		/// fa-hard-of-hearing
		/// </summary>
		public static string FaHardOfHearing = '\uF2a4'.ToString();
		/// <summary>
		/// fa-hashtag
		/// </summary>
		public static string FaHashtag = '\uF292'.ToString();
		/// <summary>
		/// fa-hdd-o
		/// </summary>
		public static string FaHddO = '\uF0a0'.ToString();
		/// <summary>
		/// fa-header
		/// </summary>
		public static string FaHeader = '\uF1dc'.ToString();
		/// <summary>
		/// fa-headphones
		/// </summary>
		public static string FaHeadphones = '\uF025'.ToString();
		/// <summary>
		/// fa-heart
		/// </summary>
		public static string FaHeart = '\uF004'.ToString();
		/// <summary>
		/// fa-heart-o
		/// </summary>
		public static string FaHeartO = '\uF08a'.ToString();
		/// <summary>
		/// fa-heartbeat
		/// </summary>
		public static string FaHeartbeat = '\uF21e'.ToString();
		/// <summary>
		/// fa-history
		/// </summary>
		public static string FaHistory = '\uF1da'.ToString();
		/// <summary>
		/// fa-home
		/// </summary>
		public static string FaHome = '\uF015'.ToString();
		/// <summary>
		/// fa-hospital-o
		/// </summary>
		public static string FaHospitalO = '\uF0f8'.ToString();
		/// <summary>
		/// fa-hotel
		/// </summary>
		public static string FaHotel = '\uF236'.ToString();
		/// <summary>
		/// fa-hourglass
		/// </summary>
		public static string FaHourglass = '\uF254'.ToString();
		/// <summary>
		/// fa-hourglass-1
		/// </summary>
		public static string FaHourglass1 = '\uF251'.ToString();
		/// <summary>
		/// fa-hourglass-2
		/// </summary>
		public static string FaHourglass2 = '\uF252'.ToString();
		/// <summary>
		/// fa-hourglass-3
		/// </summary>
		public static string FaHourglass3 = '\uF253'.ToString();
		/// <summary>
		/// fa-hourglass-end
		/// </summary>
		public static string FaHourglassEnd = '\uF253'.ToString();
		/// <summary>
		/// fa-hourglass-half
		/// </summary>
		public static string FaHourglassHalf = '\uF252'.ToString();
		/// <summary>
		/// fa-hourglass-o
		/// </summary>
		public static string FaHourglassO = '\uF250'.ToString();
		/// <summary>
		/// fa-hourglass-start
		/// </summary>
		public static string FaHourglassStart = '\uF251'.ToString();
		/// <summary>
		/// fa-houzz
		/// </summary>
		public static string FaHouzz = '\uF27c'.ToString();
		/// <summary>
		/// fa-html5
		/// </summary>
		public static string FaHtml5 = '\uF13b'.ToString();
		/// <summary>
		/// fa-i-cursor
		/// </summary>
		public static string FaICursor = '\uF246'.ToString();
		/// <summary>
		/// fa-ils
		/// </summary>
		public static string FaIls = '\uF20b'.ToString();
		/// <summary>
		/// fa-image
		/// </summary>
		public static string FaImage = '\uF03e'.ToString();
		/// <summary>
		/// fa-inbox
		/// </summary>
		public static string FaInbox = '\uF01c'.ToString();
		/// <summary>
		/// fa-indent
		/// </summary>
		public static string FaIndent = '\uF03c'.ToString();
		/// <summary>
		/// fa-industry
		/// </summary>
		public static string FaIndustry = '\uF275'.ToString();
		/// <summary>
		/// fa-info
		/// </summary>
		public static string FaInfo = '\uF129'.ToString();
		/// <summary>
		/// fa-info-circle
		/// </summary>
		public static string FaInfoCircle = '\uF05a'.ToString();
		/// <summary>
		/// fa-inr
		/// </summary>
		public static string FaInr = '\uF156'.ToString();
		/// <summary>
		/// fa-instagram
		/// </summary>
		public static string FaInstagram = '\uF16d'.ToString();
		/// <summary>
		/// fa-institution
		/// </summary>
		public static string FaInstitution = '\uF19c'.ToString();
		/// <summary>
		/// fa-internet-explorer
		/// </summary>
		public static string FaInternetExplorer = '\uF26b'.ToString();
		/// <summary>
		/// fa-intersex
		/// </summary>
		public static string FaIntersex = '\uF224'.ToString();
		/// <summary>
		/// fa-ioxhost
		/// </summary>
		public static string FaIoxhost = '\uF208'.ToString();
		/// <summary>
		/// fa-italic
		/// </summary>
		public static string FaItalic = '\uF033'.ToString();
		/// <summary>
		/// fa-joomla
		/// </summary>
		public static string FaJoomla = '\uF1aa'.ToString();
		/// <summary>
		/// fa-jpy
		/// </summary>
		public static string FaJpy = '\uF157'.ToString();
		/// <summary>
		/// fa-jsfiddle
		/// </summary>
		public static string FaJsfiddle = '\uF1cc'.ToString();
		/// <summary>
		/// fa-key
		/// </summary>
		public static string FaKey = '\uF084'.ToString();
		/// <summary>
		/// fa-keyboard-o
		/// </summary>
		public static string FaKeyboardO = '\uF11c'.ToString();
		/// <summary>
		/// fa-krw
		/// </summary>
		public static string FaKrw = '\uF159'.ToString();
		/// <summary>
		/// fa-language
		/// </summary>
		public static string FaLanguage = '\uF1ab'.ToString();
		/// <summary>
		/// fa-laptop
		/// </summary>
		public static string FaLaptop = '\uF109'.ToString();
		/// <summary>
		/// fa-lastfm
		/// </summary>
		public static string FaLastfm = '\uF202'.ToString();
		/// <summary>
		/// fa-lastfm-square
		/// </summary>
		public static string FaLastfmSquare = '\uF203'.ToString();
		/// <summary>
		/// fa-leaf
		/// </summary>
		public static string FaLeaf = '\uF06c'.ToString();
		/// <summary>
		/// fa-leanpub
		/// </summary>
		public static string FaLeanpub = '\uF212'.ToString();
		/// <summary>
		/// fa-legal
		/// </summary>
		public static string FaLegal = '\uF0e3'.ToString();
		/// <summary>
		/// fa-lemon-o
		/// </summary>
		public static string FaLemonO = '\uF094'.ToString();
		/// <summary>
		/// fa-level-down
		/// </summary>
		public static string FaLevelDown = '\uF149'.ToString();
		/// <summary>
		/// fa-level-up
		/// </summary>
		public static string FaLevelUp = '\uF148'.ToString();
		/// <summary>
		/// fa-life-bouy
		/// </summary>
		public static string FaLifeBouy = '\uF1cd'.ToString();
		/// <summary>
		/// fa-life-buoy
		/// </summary>
		public static string FaLifeBuoy = '\uF1cd'.ToString();
		/// <summary>
		/// fa-life-ring
		/// </summary>
		public static string FaLifeRing = '\uF1cd'.ToString();
		/// <summary>
		/// fa-life-saver
		/// </summary>
		public static string FaLifeSaver = '\uF1cd'.ToString();
		/// <summary>
		/// fa-lightbulb-o
		/// </summary>
		public static string FaLightbulbO = '\uF0eb'.ToString();
		/// <summary>
		/// fa-line-chart
		/// </summary>
		public static string FaLineChart = '\uF201'.ToString();
		/// <summary>
		/// fa-link
		/// </summary>
		public static string FaLink = '\uF0c1'.ToString();
		/// <summary>
		/// fa-linkedin
		/// </summary>
		public static string FaLinkedin = '\uF0e1'.ToString();
		/// <summary>
		/// fa-linkedin-square
		/// </summary>
		public static string FaLinkedinSquare = '\uF08c'.ToString();
		/// <summary>
		/// fa-linux
		/// </summary>
		public static string FaLinux = '\uF17c'.ToString();
		/// <summary>
		/// fa-list
		/// </summary>
		public static string FaList = '\uF03a'.ToString();
		/// <summary>
		/// fa-list-alt
		/// </summary>
		public static string FaListAlt = '\uF022'.ToString();
		/// <summary>
		/// fa-list-ol
		/// </summary>
		public static string FaListOl = '\uF0cb'.ToString();
		/// <summary>
		/// fa-list-ul
		/// </summary>
		public static string FaListUl = '\uF0ca'.ToString();
		/// <summary>
		/// fa-location-arrow
		/// </summary>
		public static string FaLocationArrow = '\uF124'.ToString();
		/// <summary>
		/// fa-lock
		/// </summary>
		public static string FaLock = '\uF023'.ToString();
		/// <summary>
		/// fa-long-arrow-down
		/// </summary>
		public static string FaLongArrowDown = '\uF175'.ToString();
		/// <summary>
		/// fa-long-arrow-left
		/// </summary>
		public static string FaLongArrowLeft = '\uF177'.ToString();
		/// <summary>
		/// fa-long-arrow-right
		/// </summary>
		public static string FaLongArrowRight = '\uF178'.ToString();
		/// <summary>
		/// fa-long-arrow-up
		/// </summary>
		public static string FaLongArrowUp = '\uF176'.ToString();
		/// <summary>
		/// fa-low-vision
		/// </summary>
		public static string FaLowVision = '\uF2a8'.ToString();
		/// <summary>
		/// fa-magic
		/// </summary>
		public static string FaMagic = '\uF0d0'.ToString();
		/// <summary>
		/// fa-magnet
		/// </summary>
		public static string FaMagnet = '\uF076'.ToString();
		/// <summary>
		/// fa-mail-forward
		/// </summary>
		public static string FaMailForward = '\uF064'.ToString();
		/// <summary>
		/// fa-mail-reply
		/// </summary>
		public static string FaMailReply = '\uF112'.ToString();
		/// <summary>
		/// fa-mail-reply-all
		/// </summary>
		public static string FaMailReplyAll = '\uF122'.ToString();
		/// <summary>
		/// fa-male
		/// </summary>
		public static string FaMale = '\uF183'.ToString();
		/// <summary>
		/// fa-map
		/// </summary>
		public static string FaMap = '\uF279'.ToString();
		/// <summary>
		/// fa-map-marker
		/// </summary>
		public static string FaMapMarker = '\uF041'.ToString();
		/// <summary>
		/// fa-map-o
		/// </summary>
		public static string FaMapO = '\uF278'.ToString();
		/// <summary>
		/// fa-map-pin
		/// </summary>
		public static string FaMapPin = '\uF276'.ToString();
		/// <summary>
		/// fa-map-signs
		/// </summary>
		public static string FaMapSigns = '\uF277'.ToString();
		/// <summary>
		/// fa-mars
		/// </summary>
		public static string FaMars = '\uF222'.ToString();
		/// <summary>
		/// fa-mars-double
		/// </summary>
		public static string FaMarsDouble = '\uF227'.ToString();
		/// <summary>
		/// fa-mars-stroke
		/// </summary>
		public static string FaMarsStroke = '\uF229'.ToString();
		/// <summary>
		/// fa-mars-stroke-h
		/// </summary>
		public static string FaMarsStrokeH = '\uF22b'.ToString();
		/// <summary>
		/// fa-mars-stroke-v
		/// </summary>
		public static string FaMarsStrokeV = '\uF22a'.ToString();
		/// <summary>
		/// fa-maxcdn
		/// </summary>
		public static string FaMaxcdn = '\uF136'.ToString();
		/// <summary>
		/// fa-meanpath
		/// </summary>
		public static string FaMeanpath = '\uF20c'.ToString();
		/// <summary>
		/// fa-medium
		/// </summary>
		public static string FaMedium = '\uF23a'.ToString();
		/// <summary>
		/// fa-medkit
		/// </summary>
		public static string FaMedkit = '\uF0fa'.ToString();
		/// <summary>
		/// fa-meh-o
		/// </summary>
		public static string FaMehO = '\uF11a'.ToString();
		/// <summary>
		/// fa-mercury
		/// </summary>
		public static string FaMercury = '\uF223'.ToString();
		/// <summary>
		/// fa-microphone
		/// </summary>
		public static string FaMicrophone = '\uF130'.ToString();
		/// <summary>
		/// fa-microphone-slash
		/// </summary>
		public static string FaMicrophoneSlash = '\uF131'.ToString();
		/// <summary>
		/// fa-minus
		/// </summary>
		public static string FaMinus = '\uF068'.ToString();
		/// <summary>
		/// fa-minus-circle
		/// </summary>
		public static string FaMinusCircle = '\uF056'.ToString();
		/// <summary>
		/// fa-minus-square
		/// </summary>
		public static string FaMinusSquare = '\uF146'.ToString();
		/// <summary>
		/// fa-minus-square-o
		/// </summary>
		public static string FaMinusSquareO = '\uF147'.ToString();
		/// <summary>
		/// fa-mixcloud
		/// </summary>
		public static string FaMixcloud = '\uF289'.ToString();
		/// <summary>
		/// fa-mobile
		/// </summary>
		public static string FaMobile = '\uF10b'.ToString();
		/// <summary>
		/// fa-mobile-phone
		/// </summary>
		public static string FaMobilePhone = '\uF10b'.ToString();
		/// <summary>
		/// fa-modx
		/// </summary>
		public static string FaModx = '\uF285'.ToString();
		/// <summary>
		/// fa-money
		/// </summary>
		public static string FaMoney = '\uF0d6'.ToString();
		/// <summary>
		/// fa-moon-o
		/// </summary>
		public static string FaMoonO = '\uF186'.ToString();
		/// <summary>
		/// fa-mortar-board
		/// </summary>
		public static string FaMortarBoard = '\uF19d'.ToString();
		/// <summary>
		/// fa-motorcycle
		/// </summary>
		public static string FaMotorcycle = '\uF21c'.ToString();
		/// <summary>
		/// fa-mouse-pointer
		/// </summary>
		public static string FaMousePointer = '\uF245'.ToString();
		/// <summary>
		/// fa-music
		/// </summary>
		public static string FaMusic = '\uF001'.ToString();
		/// <summary>
		/// fa-navicon
		/// </summary>
		public static string FaNavicon = '\uF0c9'.ToString();
		/// <summary>
		/// fa-neuter
		/// </summary>
		public static string FaNeuter = '\uF22c'.ToString();
		/// <summary>
		/// fa-newspaper-o
		/// </summary>
		public static string FaNewspaperO = '\uF1ea'.ToString();
		/// <summary>
		/// fa-object-group
		/// </summary>
		public static string FaObjectGroup = '\uF247'.ToString();
		/// <summary>
		/// fa-object-ungroup
		/// </summary>
		public static string FaObjectUngroup = '\uF248'.ToString();
		/// <summary>
		/// fa-odnoklassniki
		/// </summary>
		public static string FaOdnoklassniki = '\uF263'.ToString();
		/// <summary>
		/// fa-odnoklassniki-square
		/// </summary>
		public static string FaOdnoklassnikiSquare = '\uF264'.ToString();
		/// <summary>
		/// fa-opencart
		/// </summary>
		public static string FaOpencart = '\uF23d'.ToString();
		/// <summary>
		/// fa-openid
		/// </summary>
		public static string FaOpenid = '\uF19b'.ToString();
		/// <summary>
		/// fa-opera
		/// </summary>
		public static string FaOpera = '\uF26a'.ToString();
		/// <summary>
		/// fa-optin-monster
		/// </summary>
		public static string FaOptinMonster = '\uF23c'.ToString();
		/// <summary>
		/// fa-outdent
		/// </summary>
		public static string FaOutdent = '\uF03b'.ToString();
		/// <summary>
		/// fa-pagelines
		/// </summary>
		public static string FaPagelines = '\uF18c'.ToString();
		/// <summary>
		/// fa-paint-brush
		/// </summary>
		public static string FaPaintBrush = '\uF1fc'.ToString();
		/// <summary>
		/// fa-paper-plane
		/// </summary>
		public static string FaPaperPlane = '\uF1d8'.ToString();
		/// <summary>
		/// fa-paper-plane-o
		/// </summary>
		public static string FaPaperPlaneO = '\uF1d9'.ToString();
		/// <summary>
		/// fa-paperclip
		/// </summary>
		public static string FaPaperclip = '\uF0c6'.ToString();
		/// <summary>
		/// fa-paragraph
		/// </summary>
		public static string FaParagraph = '\uF1dd'.ToString();
		/// <summary>
		/// fa-paste
		/// </summary>
		public static string FaPaste = '\uF0ea'.ToString();
		/// <summary>
		/// fa-pause
		/// </summary>
		public static string FaPause = '\uF04c'.ToString();
		/// <summary>
		/// fa-pause-circle
		/// </summary>
		public static string FaPauseCircle = '\uF28b'.ToString();
		/// <summary>
		/// fa-pause-circle-o
		/// </summary>
		public static string FaPauseCircleO = '\uF28c'.ToString();
		/// <summary>
		/// fa-paw
		/// </summary>
		public static string FaPaw = '\uF1b0'.ToString();
		/// <summary>
		/// fa-paypal
		/// </summary>
		public static string FaPaypal = '\uF1ed'.ToString();
		/// <summary>
		/// fa-pencil
		/// </summary>
		public static string FaPencil = '\uF040'.ToString();
		/// <summary>
		/// fa-pencil-square
		/// </summary>
		public static string FaPencilSquare = '\uF14b'.ToString();
		/// <summary>
		/// fa-pencil-square-o
		/// </summary>
		public static string FaPencilSquareO = '\uF044'.ToString();
		/// <summary>
		/// fa-percent
		/// </summary>
		public static string FaPercent = '\uF295'.ToString();
		/// <summary>
		/// fa-phone
		/// </summary>
		public static string FaPhone = '\uF095'.ToString();
		/// <summary>
		/// fa-phone-square
		/// </summary>
		public static string FaPhoneSquare = '\uF098'.ToString();
		/// <summary>
		/// fa-photo
		/// </summary>
		public static string FaPhoto = '\uF03e'.ToString();
		/// <summary>
		/// fa-picture-o
		/// </summary>
		public static string FaPictureO = '\uF03e'.ToString();
		/// <summary>
		/// fa-pie-chart
		/// </summary>
		public static string FaPieChart = '\uF200'.ToString();
		/// <summary>
		/// fa-pied-piper
		/// </summary>
		public static string FaPiedPiper = '\uF2ae'.ToString();
		/// <summary>
		/// fa-pied-piper-alt
		/// </summary>
		public static string FaPiedPiperAlt = '\uF1a8'.ToString();
		/// <summary>
		/// fa-pied-piper-pp
		/// </summary>
		public static string FaPiedPiperPp = '\uF1a7'.ToString();
		/// <summary>
		/// fa-pinterest
		/// </summary>
		public static string FaPinterest = '\uF0d2'.ToString();
		/// <summary>
		/// fa-pinterest-p
		/// </summary>
		public static string FaPinterestP = '\uF231'.ToString();
		/// <summary>
		/// fa-pinterest-square
		/// </summary>
		public static string FaPinterestSquare = '\uF0d3'.ToString();
		/// <summary>
		/// fa-plane
		/// </summary>
		public static string FaPlane = '\uF072'.ToString();
		/// <summary>
		/// fa-play
		/// </summary>
		public static string FaPlay = '\uF04b'.ToString();
		/// <summary>
		/// fa-play-circle
		/// </summary>
		public static string FaPlayCircle = '\uF144'.ToString();
		/// <summary>
		/// fa-play-circle-o
		/// </summary>
		public static string FaPlayCircleO = '\uF01d'.ToString();
		/// <summary>
		/// fa-plug
		/// </summary>
		public static string FaPlug = '\uF1e6'.ToString();
		/// <summary>
		/// fa-plus
		/// </summary>
		public static string FaPlus = '\uF067'.ToString();
		/// <summary>
		/// fa-plus-circle
		/// </summary>
		public static string FaPlusCircle = '\uF055'.ToString();
		/// <summary>
		/// fa-plus-square
		/// </summary>
		public static string FaPlusSquare = '\uF0fe'.ToString();
		/// <summary>
		/// fa-plus-square-o
		/// </summary>
		public static string FaPlusSquareO = '\uF196'.ToString();
		/// <summary>
		/// fa-power-off
		/// </summary>
		public static string FaPowerOff = '\uF011'.ToString();
		/// <summary>
		/// fa-print
		/// </summary>
		public static string FaPrint = '\uF02f'.ToString();
		/// <summary>
		/// fa-product-hunt
		/// </summary>
		public static string FaProductHunt = '\uF288'.ToString();
		/// <summary>
		/// fa-puzzle-piece
		/// </summary>
		public static string FaPuzzlePiece = '\uF12e'.ToString();
		/// <summary>
		/// fa-qq
		/// </summary>
		public static string FaQq = '\uF1d6'.ToString();
		/// <summary>
		/// fa-qrcode
		/// </summary>
		public static string FaQrcode = '\uF029'.ToString();
		/// <summary>
		/// fa-question
		/// </summary>
		public static string FaQuestion = '\uF128'.ToString();
		/// <summary>
		/// fa-question-circle
		/// </summary>
		public static string FaQuestionCircle = '\uF059'.ToString();
		/// <summary>
		/// fa-question-circle-o
		/// </summary>
		public static string FaQuestionCircleO = '\uF29c'.ToString();
		/// <summary>
		/// fa-quote-left
		/// </summary>
		public static string FaQuoteLeft = '\uF10d'.ToString();
		/// <summary>
		/// fa-quote-right
		/// </summary>
		public static string FaQuoteRight = '\uF10e'.ToString();
		/// <summary>
		/// fa-ra
		/// </summary>
		public static string FaRa = '\uF1d0'.ToString();
		/// <summary>
		/// fa-random
		/// </summary>
		public static string FaRandom = '\uF074'.ToString();
		/// <summary>
		/// fa-rebel
		/// </summary>
		public static string FaRebel = '\uF1d0'.ToString();
		/// <summary>
		/// fa-recycle
		/// </summary>
		public static string FaRecycle = '\uF1b8'.ToString();
		/// <summary>
		/// fa-reddit
		/// </summary>
		public static string FaReddit = '\uF1a1'.ToString();
		/// <summary>
		/// fa-reddit-alien
		/// </summary>
		public static string FaRedditAlien = '\uF281'.ToString();
		/// <summary>
		/// fa-reddit-square
		/// </summary>
		public static string FaRedditSquare = '\uF1a2'.ToString();
		/// <summary>
		/// fa-refresh
		/// </summary>
		public static string FaRefresh = '\uF021'.ToString();
		/// <summary>
		/// fa-registered
		/// </summary>
		public static string FaRegistered = '\uF25d'.ToString();
		/// <summary>
		/// fa-remove
		/// </summary>
		public static string FaRemove = '\uF00d'.ToString();
		/// <summary>
		/// fa-renren
		/// </summary>
		public static string FaRenren = '\uF18b'.ToString();
		/// <summary>
		/// fa-reorder
		/// </summary>
		public static string FaReorder = '\uF0c9'.ToString();
		/// <summary>
		/// fa-repeat
		/// </summary>
		public static string FaRepeat = '\uF01e'.ToString();
		/// <summary>
		/// fa-reply
		/// </summary>
		public static string FaReply = '\uF112'.ToString();
		/// <summary>
		/// fa-reply-all
		/// </summary>
		public static string FaReplyAll = '\uF122'.ToString();
		/// <summary>
		/// fa-resistance
		/// </summary>
		public static string FaResistance = '\uF1d0'.ToString();
		/// <summary>
		/// fa-retweet
		/// </summary>
		public static string FaRetweet = '\uF079'.ToString();
		/// <summary>
		/// fa-rmb
		/// </summary>
		public static string FaRmb = '\uF157'.ToString();
		/// <summary>
		/// fa-road
		/// </summary>
		public static string FaRoad = '\uF018'.ToString();
		/// <summary>
		/// fa-rocket
		/// </summary>
		public static string FaRocket = '\uF135'.ToString();
		/// <summary>
		/// fa-rotate-left
		/// </summary>
		public static string FaRotateLeft = '\uF0e2'.ToString();
		/// <summary>
		/// fa-rotate-right
		/// </summary>
		public static string FaRotateRight = '\uF01e'.ToString();
		/// <summary>
		/// fa-rouble
		/// </summary>
		public static string FaRouble = '\uF158'.ToString();
		/// <summary>
		/// fa-rss
		/// </summary>
		public static string FaRss = '\uF09e'.ToString();
		/// <summary>
		/// fa-rss-square
		/// </summary>
		public static string FaRssSquare = '\uF143'.ToString();
		/// <summary>
		/// fa-rub
		/// </summary>
		public static string FaRub = '\uF158'.ToString();
		/// <summary>
		/// fa-ruble
		/// </summary>
		public static string FaRuble = '\uF158'.ToString();
		/// <summary>
		/// fa-rupee
		/// </summary>
		public static string FaRupee = '\uF156'.ToString();
		/// <summary>
		/// fa-safari
		/// </summary>
		public static string FaSafari = '\uF267'.ToString();
		/// <summary>
		/// fa-save
		/// </summary>
		public static string FaSave = '\uF0c7'.ToString();
		/// <summary>
		/// fa-scissors
		/// </summary>
		public static string FaScissors = '\uF0c4'.ToString();
		/// <summary>
		/// fa-scribd
		/// </summary>
		public static string FaScribd = '\uF28a'.ToString();
		/// <summary>
		/// fa-search
		/// </summary>
		public static string FaSearch = '\uF002'.ToString();
		/// <summary>
		/// fa-search-minus
		/// </summary>
		public static string FaSearchMinus = '\uF010'.ToString();
		/// <summary>
		/// fa-search-plus
		/// </summary>
		public static string FaSearchPlus = '\uF00e'.ToString();
		/// <summary>
		/// fa-sellsy
		/// </summary>
		public static string FaSellsy = '\uF213'.ToString();
		/// <summary>
		/// fa-send
		/// </summary>
		public static string FaSend = '\uF1d8'.ToString();
		/// <summary>
		/// fa-send-o
		/// </summary>
		public static string FaSendO = '\uF1d9'.ToString();
		/// <summary>
		/// fa-server
		/// </summary>
		public static string FaServer = '\uF233'.ToString();
		/// <summary>
		/// fa-share
		/// </summary>
		public static string FaShare = '\uF064'.ToString();
		/// <summary>
		/// fa-share-alt
		/// </summary>
		public static string FaShareAlt = '\uF1e0'.ToString();
		/// <summary>
		/// fa-share-alt-square
		/// </summary>
		public static string FaShareAltSquare = '\uF1e1'.ToString();
		/// <summary>
		/// fa-share-square
		/// </summary>
		public static string FaShareSquare = '\uF14d'.ToString();
		/// <summary>
		/// fa-share-square-o
		/// </summary>
		public static string FaShareSquareO = '\uF045'.ToString();
		/// <summary>
		/// fa-shekel
		/// </summary>
		public static string FaShekel = '\uF20b'.ToString();
		/// <summary>
		/// fa-sheqel
		/// </summary>
		public static string FaSheqel = '\uF20b'.ToString();
		/// <summary>
		/// fa-shield
		/// </summary>
		public static string FaShield = '\uF132'.ToString();
		/// <summary>
		/// fa-ship
		/// </summary>
		public static string FaShip = '\uF21a'.ToString();
		/// <summary>
		/// fa-shirtsinbulk
		/// </summary>
		public static string FaShirtsinbulk = '\uF214'.ToString();
		/// <summary>
		/// fa-shopping-bag
		/// </summary>
		public static string FaShoppingBag = '\uF290'.ToString();
		/// <summary>
		/// fa-shopping-basket
		/// </summary>
		public static string FaShoppingBasket = '\uF291'.ToString();
		/// <summary>
		/// fa-shopping-cart
		/// </summary>
		public static string FaShoppingCart = '\uF07a'.ToString();
		/// <summary>
		/// fa-sign-in
		/// </summary>
		public static string FaSignIn = '\uF090'.ToString();
		/// <summary>
		/// fa-sign-language
		/// </summary>
		public static string FaSignLanguage = '\uF2a7'.ToString();
		/// <summary>
		/// fa-sign-out
		/// </summary>
		public static string FaSignOut = '\uF08b'.ToString();
		/// <summary>
		/// fa-signal
		/// </summary>
		public static string FaSignal = '\uF012'.ToString();
		/// <summary>
		/// fa-signing
		/// </summary>
		public static string FaSigning = '\uF2a7'.ToString();
		/// <summary>
		/// fa-simplybuilt
		/// </summary>
		public static string FaSimplybuilt = '\uF215'.ToString();
		/// <summary>
		/// fa-sitemap
		/// </summary>
		public static string FaSitemap = '\uF0e8'.ToString();
		/// <summary>
		/// fa-skyatlas
		/// </summary>
		public static string FaSkyatlas = '\uF216'.ToString();
		/// <summary>
		/// fa-skype
		/// </summary>
		public static string FaSkype = '\uF17e'.ToString();
		/// <summary>
		/// fa-slack
		/// </summary>
		public static string FaSlack = '\uF198'.ToString();
		/// <summary>
		/// fa-sliders
		/// </summary>
		public static string FaSliders = '\uF1de'.ToString();
		/// <summary>
		/// fa-slideshare
		/// </summary>
		public static string FaSlideshare = '\uF1e7'.ToString();
		/// <summary>
		/// fa-smile-o
		/// </summary>
		public static string FaSmileO = '\uF118'.ToString();
		/// <summary>
		/// fa-snapchat
		/// </summary>
		public static string FaSnapchat = '\uF2ab'.ToString();
		/// <summary>
		/// fa-snapchat-ghost
		/// </summary>
		public static string FaSnapchatGhost = '\uF2ac'.ToString();
		/// <summary>
		/// fa-snapchat-square
		/// </summary>
		public static string FaSnapchatSquare = '\uF2ad'.ToString();
		/// <summary>
		/// fa-soccer-ball-o
		/// </summary>
		public static string FaSoccerBallO = '\uF1e3'.ToString();
		/// <summary>
		/// fa-sort
		/// </summary>
		public static string FaSort = '\uF0dc'.ToString();
		/// <summary>
		/// fa-sort-alpha-asc
		/// </summary>
		public static string FaSortAlphaAsc = '\uF15d'.ToString();
		/// <summary>
		/// fa-sort-alpha-desc
		/// </summary>
		public static string FaSortAlphaDesc = '\uF15e'.ToString();
		/// <summary>
		/// fa-sort-amount-asc
		/// </summary>
		public static string FaSortAmountAsc = '\uF160'.ToString();
		/// <summary>
		/// fa-sort-amount-desc
		/// </summary>
		public static string FaSortAmountDesc = '\uF161'.ToString();
		/// <summary>
		/// fa-sort-asc
		/// </summary>
		public static string FaSortAsc = '\uF0de'.ToString();
		/// <summary>
		/// fa-sort-desc
		/// </summary>
		public static string FaSortDesc = '\uF0dd'.ToString();
		/// <summary>
		/// fa-sort-down
		/// </summary>
		public static string FaSortDown = '\uF0dd'.ToString();
		/// <summary>
		/// fa-sort-numeric-asc
		/// </summary>
		public static string FaSortNumericAsc = '\uF162'.ToString();
		/// <summary>
		/// fa-sort-numeric-desc
		/// </summary>
		public static string FaSortNumericDesc = '\uF163'.ToString();
		/// <summary>
		/// fa-sort-up
		/// </summary>
		public static string FaSortUp = '\uF0de'.ToString();
		/// <summary>
		/// fa-soundcloud
		/// </summary>
		public static string FaSoundcloud = '\uF1be'.ToString();
		/// <summary>
		/// fa-space-shuttle
		/// </summary>
		public static string FaSpaceShuttle = '\uF197'.ToString();
		/// <summary>
		/// fa-spinner
		/// </summary>
		public static string FaSpinner = '\uF110'.ToString();
		/// <summary>
		/// fa-spoon
		/// </summary>
		public static string FaSpoon = '\uF1b1'.ToString();
		/// <summary>
		/// fa-spotify
		/// </summary>
		public static string FaSpotify = '\uF1bc'.ToString();
		/// <summary>
		/// fa-square
		/// </summary>
		public static string FaSquare = '\uF0c8'.ToString();
		/// <summary>
		/// fa-square-o
		/// </summary>
		public static string FaSquareO = '\uF096'.ToString();
		/// <summary>
		/// fa-stack-exchange
		/// </summary>
		public static string FaStackExchange = '\uF18d'.ToString();
		/// <summary>
		/// fa-stack-overflow
		/// </summary>
		public static string FaStackOverflow = '\uF16c'.ToString();
		/// <summary>
		/// fa-star
		/// </summary>
		public static string FaStar = '\uF005'.ToString();
		/// <summary>
		/// fa-star-half
		/// </summary>
		public static string FaStarHalf = '\uF089'.ToString();
		/// <summary>
		/// fa-star-half-empty
		/// </summary>
		public static string FaStarHalfEmpty = '\uF123'.ToString();
		/// <summary>
		/// fa-star-half-full
		/// </summary>
		public static string FaStarHalfFull = '\uF123'.ToString();
		/// <summary>
		/// fa-star-half-o
		/// </summary>
		public static string FaStarHalfO = '\uF123'.ToString();
		/// <summary>
		/// fa-star-o
		/// </summary>
		public static string FaStarO = '\uF006'.ToString();
		/// <summary>
		/// fa-steam
		/// </summary>
		public static string FaSteam = '\uF1b6'.ToString();
		/// <summary>
		/// fa-steam-square
		/// </summary>
		public static string FaSteamSquare = '\uF1b7'.ToString();
		/// <summary>
		/// fa-step-backward
		/// </summary>
		public static string FaStepBackward = '\uF048'.ToString();
		/// <summary>
		/// fa-step-forward
		/// </summary>
		public static string FaStepForward = '\uF051'.ToString();
		/// <summary>
		/// fa-stethoscope
		/// </summary>
		public static string FaStethoscope = '\uF0f1'.ToString();
		/// <summary>
		/// fa-sticky-note
		/// </summary>
		public static string FaStickyNote = '\uF249'.ToString();
		/// <summary>
		/// fa-sticky-note-o
		/// </summary>
		public static string FaStickyNoteO = '\uF24a'.ToString();
		/// <summary>
		/// fa-stop
		/// </summary>
		public static string FaStop = '\uF04d'.ToString();
		/// <summary>
		/// fa-stop-circle
		/// </summary>
		public static string FaStopCircle = '\uF28d'.ToString();
		/// <summary>
		/// fa-stop-circle-o
		/// </summary>
		public static string FaStopCircleO = '\uF28e'.ToString();
		/// <summary>
		/// fa-street-view
		/// </summary>
		public static string FaStreetView = '\uF21d'.ToString();
		/// <summary>
		/// fa-strikethrough
		/// </summary>
		public static string FaStrikethrough = '\uF0cc'.ToString();
		/// <summary>
		/// fa-stumbleupon
		/// </summary>
		public static string FaStumbleupon = '\uF1a4'.ToString();
		/// <summary>
		/// fa-stumbleupon-circle
		/// </summary>
		public static string FaStumbleuponCircle = '\uF1a3'.ToString();
		/// <summary>
		/// From here down the fields have no name summary, but they follow the same pattern: the
		/// field name is the icon name in Pascal case with its "fa-" prefix.
		/// </summary>
		public static string FaSubscript = '\uF12c'.ToString();
		public static string FaSubway = '\uF239'.ToString();
		public static string FaSuitcase = '\uF0f2'.ToString();
		public static string FaSunO = '\uF185'.ToString();
		public static string FaSuperscript = '\uF12b'.ToString();
		/// <summary>
		/// This is the same code point as FaLifeBouy, FaLifeBuoy, FaLifeRing and FaLifeSaver, so
		/// all five draw the same glyph.
		/// </summary>
		public static string FaSupport = '\uF1cd'.ToString();
		public static string FaTable = '\uF0ce'.ToString();
		public static string FaTablet = '\uF10a'.ToString();
		/// <summary>
		/// This shares its code point with FaDashboard.
		/// </summary>
		public static string FaTachometer = '\uF0e4'.ToString();
		public static string FaTag = '\uF02b'.ToString();
		public static string FaTags = '\uF02c'.ToString();
		public static string FaTasks = '\uF0ae'.ToString();
		/// <summary>
		/// This shares its code point with FaCab.
		/// </summary>
		public static string FaTaxi = '\uF1ba'.ToString();
		/// <summary>
		/// FaTelevision and FaTv hold the same code point.
		/// </summary>
		public static string FaTelevision = '\uF26c'.ToString();
		public static string FaTencentWeibo = '\uF1d5'.ToString();
		public static string FaTerminal = '\uF120'.ToString();
		public static string FaTextHeight = '\uF034'.ToString();
		public static string FaTextWidth = '\uF035'.ToString();
		/// <summary>
		/// FaTh, FaThLarge and FaThList have neighbouring but distinct code points, so they draw
		/// three different grid glyphs.
		/// </summary>
		public static string FaTh = '\uF00a'.ToString();
		public static string FaThLarge = '\uF009'.ToString();
		public static string FaThList = '\uF00b'.ToString();
		public static string FaThemeisle = '\uF2b2'.ToString();
		public static string FaThumbTack = '\uF08d'.ToString();
		public static string FaThumbsDown = '\uF165'.ToString();
		/// <summary>
		/// The "O" variants here are separate code points from FaThumbsDown and FaThumbsUp, not
		/// aliases of them.
		/// </summary>
		public static string FaThumbsODown = '\uF088'.ToString();
		public static string FaThumbsOUp = '\uF087'.ToString();
		public static string FaThumbsUp = '\uF164'.ToString();
		public static string FaTicket = '\uF145'.ToString();
		/// <summary>
		/// This is the same code point as FaClose and FaRemove.
		/// </summary>
		public static string FaTimes = '\uF00d'.ToString();
		public static string FaTimesCircle = '\uF057'.ToString();
		public static string FaTimesCircleO = '\uF05c'.ToString();
		public static string FaTint = '\uF043'.ToString();
		/// <summary>
		/// The four directional toggle names reuse the caret-square code points. FaToggleDown
		/// matches FaCaretSquareODown, FaToggleLeft matches FaCaretSquareOLeft, FaToggleRight
		/// matches FaCaretSquareORight and FaToggleUp matches FaCaretSquareOUp.
		/// </summary>
		public static string FaToggleDown = '\uF150'.ToString();
		public static string FaToggleLeft = '\uF191'.ToString();
		/// <summary>
		/// FaToggleOff and FaToggleOn are distinct code points with no alias elsewhere in the
		/// class.
		/// </summary>
		public static string FaToggleOff = '\uF204'.ToString();
		public static string FaToggleOn = '\uF205'.ToString();
		public static string FaToggleRight = '\uF152'.ToString();
		public static string FaToggleUp = '\uF151'.ToString();
		public static string FaTrademark = '\uF25c'.ToString();
		public static string FaTrain = '\uF238'.ToString();
		/// <summary>
		/// This shares its code point with FaIntersex. FaTransgenderAlt on the next line is a
		/// different glyph.
		/// </summary>
		public static string FaTransgender = '\uF224'.ToString();
		public static string FaTransgenderAlt = '\uF225'.ToString();
		public static string FaTrash = '\uF1f8'.ToString();
		public static string FaTrashO = '\uF014'.ToString();
		public static string FaTree = '\uF1bb'.ToString();
		public static string FaTrello = '\uF181'.ToString();
		public static string FaTripadvisor = '\uF262'.ToString();
		public static string FaTrophy = '\uF091'.ToString();
		public static string FaTruck = '\uF0d1'.ToString();
		/// <summary>
		/// FaTry and FaTurkishLira hold the same code point.
		/// </summary>
		public static string FaTry = '\uF195'.ToString();
		public static string FaTty = '\uF1e4'.ToString();
		public static string FaTumblr = '\uF173'.ToString();
		public static string FaTumblrSquare = '\uF174'.ToString();
		public static string FaTurkishLira = '\uF195'.ToString();
		public static string FaTv = '\uF26c'.ToString();
		public static string FaTwitch = '\uF1e8'.ToString();
		public static string FaTwitter = '\uF099'.ToString();
		public static string FaTwitterSquare = '\uF081'.ToString();
		public static string FaUmbrella = '\uF0e9'.ToString();
		public static string FaUnderline = '\uF0cd'.ToString();
		/// <summary>
		/// This is the same code point as FaRotateLeft.
		/// </summary>
		public static string FaUndo = '\uF0e2'.ToString();
		public static string FaUniversalAccess = '\uF29a'.ToString();
		/// <summary>
		/// This is the same code point as FaBank and FaInstitution.
		/// </summary>
		public static string FaUniversity = '\uF19c'.ToString();
		/// <summary>
		/// This is the same code point as FaChainBroken.
		/// </summary>
		public static string FaUnlink = '\uF127'.ToString();
		public static string FaUnlock = '\uF09c'.ToString();
		public static string FaUnlockAlt = '\uF13e'.ToString();
		/// <summary>
		/// This shares its code point with FaSort.
		/// </summary>
		public static string FaUnsorted = '\uF0dc'.ToString();
		public static string FaUpload = '\uF093'.ToString();
		public static string FaUsb = '\uF287'.ToString();
		/// <summary>
		/// This shares its code point with FaDollar.
		/// </summary>
		public static string FaUsd = '\uF155'.ToString();
		public static string FaUser = '\uF007'.ToString();
		public static string FaUserMd = '\uF0f0'.ToString();
		public static string FaUserPlus = '\uF234'.ToString();
		public static string FaUserSecret = '\uF21b'.ToString();
		public static string FaUserTimes = '\uF235'.ToString();
		/// <summary>
		/// This shares its code point with FaGroup.
		/// </summary>
		public static string FaUsers = '\uF0c0'.ToString();
		public static string FaVenus = '\uF221'.ToString();
		public static string FaVenusDouble = '\uF226'.ToString();
		public static string FaVenusMars = '\uF228'.ToString();
		public static string FaViacoin = '\uF237'.ToString();
		public static string FaViadeo = '\uF2a9'.ToString();
		public static string FaViadeoSquare = '\uF2aa'.ToString();
		public static string FaVideoCamera = '\uF03d'.ToString();
		public static string FaVimeo = '\uF27d'.ToString();
		public static string FaVimeoSquare = '\uF194'.ToString();
		public static string FaVine = '\uF1ca'.ToString();
		public static string FaVk = '\uF189'.ToString();
		public static string FaVolumeControlPhone = '\uF2a0'.ToString();
		public static string FaVolumeDown = '\uF027'.ToString();
		public static string FaVolumeOff = '\uF026'.ToString();
		public static string FaVolumeUp = '\uF028'.ToString();
		/// <summary>
		/// This shares its code point with FaExclamationTriangle.
		/// </summary>
		public static string FaWarning = '\uF071'.ToString();
		/// <summary>
		/// FaWechat and FaWeixin hold the same code point.
		/// </summary>
		public static string FaWechat = '\uF1d7'.ToString();
		public static string FaWeibo = '\uF18a'.ToString();
		public static string FaWeixin = '\uF1d7'.ToString();
		public static string FaWhatsapp = '\uF232'.ToString();
		public static string FaWheelchair = '\uF193'.ToString();
		public static string FaWheelchairAlt = '\uF29b'.ToString();
		public static string FaWifi = '\uF1eb'.ToString();
		public static string FaWikipediaW = '\uF266'.ToString();
		public static string FaWindows = '\uF17a'.ToString();
		/// <summary>
		/// This shares its code point with FaKrw.
		/// </summary>
		public static string FaWon = '\uF159'.ToString();
		public static string FaWordpress = '\uF19a'.ToString();
		public static string FaWpbeginner = '\uF297'.ToString();
		public static string FaWpforms = '\uF298'.ToString();
		public static string FaWrench = '\uF0ad'.ToString();
		public static string FaXing = '\uF168'.ToString();
		public static string FaXingSquare = '\uF169'.ToString();
		/// <summary>
		/// FaYCombinator and FaYc hold the same code point.
		/// </summary>
		public static string FaYCombinator = '\uF23b'.ToString();
		/// <summary>
		/// FaYCombinatorSquare, FaYcSquare and FaHackerNews all hold the same code point.
		/// </summary>
		public static string FaYCombinatorSquare = '\uF1d4'.ToString();
		public static string FaYahoo = '\uF19e'.ToString();
		public static string FaYc = '\uF23b'.ToString();
		public static string FaYcSquare = '\uF1d4'.ToString();
		public static string FaYelp = '\uF1e9'.ToString();
		/// <summary>
		/// This is the same code point as FaCny, FaJpy and FaRmb.
		/// </summary>
		public static string FaYen = '\uF157'.ToString();
		public static string FaYoast = '\uF2b1'.ToString();
		public static string FaYoutube = '\uF167'.ToString();
		public static string FaYoutubePlay = '\uF16a'.ToString();
		public static string FaYoutubeSquare = '\uF166'.ToString();
	}
}
