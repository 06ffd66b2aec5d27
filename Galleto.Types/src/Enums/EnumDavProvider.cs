/*
 * Known server providers, numbered 0 to 28.
 */
namespace Galleto.Types.Enums
{
    public enum EnumDavProvider
    {
        /// <summary>
        /// Unknown is zero, so default(EnumDavProvider) reads as Unknown. Zero is also the DEFAULT
        /// of the dav_provider column in FolderListEntity.
        /// </summary>
        Unknown = 0,
        Surmail = 1,
        Baikal = 2,
        BlueTie = 3,
        Egroupware = 4,
        Egroupwarede = 5,
        Evo = 6,
        Flowfact = 7,
        Fruux = 8,
        Gmx = 9,
        Horde = 10,
        ICalDarwin = 11,
        Kolab = 12,
        Memotoo = 13,
        MyKolab = 14,
        MyRoundcube = 15,
        OpenXchange = 16,
        Osx = 17,
        Owncloud9 = 18,
        Owncloud = 19,
        Posteo = 20,
        Qaleido = 21,
        Sarenet = 22,
        SmarterMail = 23,
        Sogo = 24,
        Yahoo = 25,
        Yandex = 26,
        Zimbra = 27,
        DAVICAL = 28
    }
}
