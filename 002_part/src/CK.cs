/*
 * Holds the program's shared short keys and codes as constants: a few integer codes, one-letter
 * and numeric string keys, and abbreviated keys for app attributes and the poker zone. Because
 * each member is const, its value is copied into every expression that uses it at compile time.
 * Several names share one value, within a group and across groups, so code that reads or writes
 * one name reaches the same entry as its twin. Values are compared as exact strings or ints, so
 * two keys differing only in case or type stay distinct.
 */
using UnityEngine;

public class CK 
{

    public const string message = "m";
    /// <summary>
    /// The integer codes (92, 94-97, 101-102) are ints, while TRANSFER_AMOUNT and every key below
    /// are strings.
    /// </summary>
    public const int DOUBLE_MONEY = 127; 
    public const string TRANSFER_AMOUNT = "100";
    public const int buyAvatar = 102;
    public const int getListAvatar = 103;
    public const int changeAvatar = 104;
    public const int getListGift = 106;
    
	/// <summary>
	/// getListHis is the string "106" while getListGift is the int 106, so the same digits never
	/// compare equal across the two types.
	/// </summary>
	public const string getListHis= "106";
    
    public const int getTopVip = 109;
    public const int getTopLevel = 110;
    
    /// <summary>
    /// The strings vip "95" and level "108" do not share digits with the int codes getTopVip 109
    /// and getTopLevel 110.
    /// </summary>
    public const string vip = "95";
    public const string level = "108";
    
    /// <summary>
    /// One-letter keys; password "p" is also the value of player in the poker group, and time "t"
    /// differs from the abbreviated time keys below.
    /// </summary>
    public const string zoneName = "z";
    public const string roomName = "r";
    public const string userName = "u";
    public const string name = "n";
    public const string password="p";
    public const string betting = "b";
    public const string time = "t";
    public const string gender = "s";
    public const string group = "g";
    public const string avatar = "a";
    /// <summary>
    /// Numeric string keys start here at "1" and climb by one up to os at "91", with the paired
    /// names below sharing a number.
    /// </summary>
    public const string zoneId = "1";
    public const string roomId = "2";
    public const string childId = "3";
    public const string userCount = "4";
    public const string uuid = "5";
    public const string money = "6";
    public const string children = "7";
    public const string displayName = "8";
    public const string position = "9";
    public const string hasPassword = "10";
    public const string isMaster = "11";
    public const string roomMaster = "12";
    public const string maxUser = "13";
    public const string old = "14";
    public const string new_1 = "15";
    public const string gameState = "16";
    public const string groups = "17";
    public const string listPlayers = "18";
    
    public const string cardIndex = "19";
    public const string handCards = "20";
    /// <summary>
    /// even and isEven both map to "21"; the same pairing repeats for odd "22", threeBlack "23",
    /// threeWhite "24", fourBlack "25" and fourWhite "26".
    /// </summary>
    public const string even = "21";
    public const string isEven = "21";
    
    public const string odd = "22";
    public const string isOdd = "22";
    
    public const string threeBlack = "23";
    public const string isThreeBlack = "23";
    
    public const string threeWhite = "24";
    public const string isThreeWhite = "24";
    
    public const string fourBlack = "25";
    public const string isFourBlack = "25";
    
    public const string fourWhite = "26";
    public const string isFourWhite = "26";
    
    /// <summary>
    /// After the pairs, each key again takes the next unused number, from type "27" onward.
    /// </summary>
    public const string type = "27";
    
    public const string action = "28";
    
    public const string nodeType = "29";
    
    public const string backToGrandparent = "30";
    
    public const string fullName = "31";
    
    public const string email = "32";
    
    public const string birthday = "33";
    
    public const string cmnd = "34";
    
    public const string phone = "35";
    
    public const string address = "36";
    
    public const string plusPlayer = "37";
    
    public const string subPlayer = "38";
    
    public const string plusMoney = "39";
    
    public const string subMoney = "40";
    
    public const string winType = "41";
    
    public const string order = "42";
    
    public const string winner = "43";
    
    public const string remainCards = "44";
    
    public const string cards = "45";
    
    public const string melds = "46";
    
    public const string meldItem = "47";
    
    public const string stolenCard = "48";
    
    public const string discard = "49";
    
    public const string prevUUID = "50";
    
    public const string prevUserName = "51";
    
    public const string layingCards = "52";
    
    public const string score = "53";
    
    public const string transFrom = "54";
    
    public const string transTo = "55";
    
    public const string loser = "56";
    
    public const string addMelds = "57";
    
    public const string hasBanker = "58";
    
    public const string banker = "59";
    
    public const string total = "60";
    
    public const string userTotal = "61";
    
    public const string result = "62";
    
    public const string transfer = "63";
    
    public const string cashoutList = "64";
    
    public const string payDate = "65";
    
    public const string cardSeri = "66";
    
    public const string cardNumber = "67";
    
    public const string cashoutDate = "68";
    
    public const string status = "69";
    
    public const string itemId = "70";
    
    public const string itemName = "71";
    
    public const string news = "72";
    
    public const string title = "73";
    
    public const string date = "74";
    
    public const string content = "75";
    
    public const string token = "76";
    
    public const string imei = "77";
    
    public const string device = "78";
    
    public const string cpid = "79";
    
    public const string giftcode = "80";
    
    public const string value = "81";
    
    public const string gameType = "82";
    
    public const string minMoney = "83";
    
    public const string isVirtual = "84";
    
    public const string active = "85";
    
    public const string buddyname = "86";
    
    public const string isBuddy = "87";
    
    public const string rangeBetting = "88";
    
    public const string version = "89";
    
    public const string bundleId = "90";
    
    /// <summary>
    /// os "91" is the last numeric key; the groups below use letter abbreviations instead.
    /// </summary>
    public const string os = "91";
    
    
    
    
    
    
    // app attributes
    public const string playerState = "pS";
    /// <summary>
    /// players "ps" is the same string as players_P in the poker group.
    /// </summary>
    public const string players = "ps";
    public const string moneyExchange = "mX";
    public const string rankOfHand = "rH";
    public const string playingPlayer = "pP";
    public const string waitingPlayer = "wP";
    /// <summary>
    /// timeForArrange "tA" is the same string as timeForAction, so both names reach one entry.
    /// </summary>
    public const string timeForArrange = "tA";
    public const string handType = "hT";
    /// <summary>
    /// Both keys start with "i" followed by a short tag, with a digit in the middle of "i3L".
    /// </summary>
    public const string isDestroyVilliage = "iDL";
    public const string isTripleLose = "i3L";
    public const string isSpecial = "iS";
    public const string dealer = "dl";
    

    // poker zone
    public const string id = "i";
    /// <summary>
    /// The _P suffix keeps value_P "v" apart from value "81", and minMoney_P "mM" apart from
    /// minMoney "83".
    /// </summary>
    public const string value_P = "v";
    public const string pots = "pots";
    public const string currentBet = "cB";
    public const string smallBlind = "sb";
    public const string bigBlind = "bb";
    public const string timeForAction = "tA";
    public const string fromPlayer = "fP";
    public const string toPlayer = "tP";
    public const string playerGameState = "pGS";
    public const string player = "p";
    public const string gameDetails = "gD";
    public const string communityCards = "cCs";
    public const string remainingTime = "rmT";
    public const string totalTime = "tT";
	public const string players_P = "ps";
    public const string updateGame = "uG";
    public const string gameInfo = "gI";
    public const string rankingCards = "rCs";
    public const string potId = "potI";
    /// <summary>
    /// maxBetInRound is "mB1", with a trailing digit.
    /// </summary>
    public const string maxBetInRound = "mB1";
    public const string slotIndex = "sI";
    public const string currentPlayer = "cP";
    /// <summary>
    /// maxMoney "MM" and minMoney_P "mM" differ only in case; ordinal string equality treats them
    /// as different keys.
    /// </summary>
    public const string maxMoney = "MM";
    public const string minMoney_P = "mM";
    public const string moneyUseInGame = "mU";
    public const string pokerHand = "pH";
    /// <summary>
    /// timeForShapeCards "tS" is distinct from both "tA" keys.
    /// </summary>
    public const string timeForShapeCards = "tS";

}
