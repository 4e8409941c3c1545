/*
 * Holds the e-mail, FTP, cloud and social-media settings and a data passphrase for the transfer
 * dialogs, loading every value from one subkey under HKCU and writing them all back. Instance
 * lazily builds the single object, whose private constructor calls ReadFromRegistry.
 * SaveToRegistry runs only from Dispose, which then clears the static reference, so the next
 * Instance access builds a new object that reads the registry again. Each value is a property
 * whose System.ComponentModel attributes let a property grid show and edit it, and every bool
 * appears as Ja or Nein through BoolYesNoConverter. Most setters store a value only when it
 * differs and then raise ConnectionSettingsChanged or OtherSettingsChanged.
 */
using System;
using System.ComponentModel;
using com.mivenia.framework.common;

namespace com.mivenia.transfer.dialogs
{
    /// <summary>
    /// Acts as the process-wide settings object. Callers reach it through Instance, change values
    /// through the properties, and persist them by calling Dispose. Disposing releases no unmanaged
    /// resources here. It is the save step, and it also detaches this object from Instance, so a
    /// later Instance call returns a new object loaded from the registry, not this one.
    /// </summary>
    public class MelviLiaSettings : IDisposable
    {
        // registry key for all settings
        private const string MiveniaRegistryKey = @"Software\VB and VBA Program Settings\PictureDB\picdb";

        /// <summary>
        /// Parameterless delegate type for ConnectionSettingsChanged. Handlers learn only that some
        /// connection-related value changed, not which one or what its new value is, so they have
        /// to read the properties they depend on from Instance again.
        /// </summary>
        public delegate void ConnectionSettingsChangedEvent();

        /// <summary>
        /// Has the same parameterless shape as ConnectionSettingsChangedEvent but is a separate
        /// type for OtherSettingsChanged, which the social-media display, text and hashtag setters
        /// raise. With two events, a listener can react to layout options without treating them as
        /// a change of credentials or servers.
        /// </summary>
        public delegate void OtherSettingsChangedEvent();

        /// <summary>
        /// Backing multicast delegate for OtherSettingsChanged. It is null while nothing is
        /// subscribed, which is why the raise and remove paths test it before use.
        /// </summary>
        private OtherSettingsChangedEvent _otherSettingsChanged;

        /// <summary>
        /// Backing multicast delegate for ConnectionSettingsChanged. It changes only through the
        /// custom add and remove accessors below and is invoked only by
        /// OnConnectionSettingsChanged.
        /// </summary>
        private ConnectionSettingsChangedEvent _connectionSettingsChanged;

        /// <summary>
        /// Raises OtherSettingsChanged synchronously on the calling thread. Handlers run in
        /// subscription order inside the property setter, after the field already holds the new
        /// value, so a handler that reads the property sees the changed value. An exception thrown
        /// by a handler propagates out of the setter, with the field already updated.
        /// </summary>
        private void OnOtherSettingsChanged()
        {
            // Invoking a null delegate would throw NullReferenceException, so the call is skipped
            // while no handler is subscribed.
            if (_otherSettingsChanged != null)
            {
                _otherSettingsChanged();
            }
        }

        /// <summary>
        /// Raises ConnectionSettingsChanged from the e-mail setters other than the five footer
        /// lines, and from the FTP, cloud and social-media credential setters. As with
        /// OnOtherSettingsChanged, handlers run synchronously inside the setter after the new value
        /// is stored.
        /// </summary>
        private void OnConnectionSettingsChanged()
        {
            if (_connectionSettingsChanged != null)
            {
                _connectionSettingsChanged();
            }
        }

        /// <summary>
        /// The custom accessors keep each handler at most once in the invocation list. Subscribing
        /// the same handler repeatedly therefore still gives one call per change rather than one
        /// call per subscription.
        /// </summary>
        public event ConnectionSettingsChangedEvent ConnectionSettingsChanged
        {
            add
            {
                // Removing the handler before adding it is what prevents duplicates. If value is
                // already subscribed it is taken out and then added once below. If it is not
                // subscribed, the removal does nothing. Example: subscribing handler H twice
                // leaves the list as H, not H, H.
                if (_connectionSettingsChanged != null)
                {
                    _connectionSettingsChanged -= value;
                }

                // After the removal above, this leaves exactly one copy of value at the end of the
                // invocation list. A re-subscribed handler therefore moves to last place in the
                // calling order.
                _connectionSettingsChanged += value;
            }
            remove
            {
                // Unsubscribing a handler that is not present changes nothing. The null test only
                // skips the work when there are no subscribers at all, so removing from an empty
                // event is harmless.
                if (_connectionSettingsChanged != null)
                {
                    _connectionSettingsChanged -= value;
                }
            }
        }

        /// <summary>
        /// Uses the same de-duplicating add and tolerant remove as ConnectionSettingsChanged,
        /// applied to _otherSettingsChanged, which the social-media layout setters fire.
        /// </summary>
        public event OtherSettingsChangedEvent OtherSettingsChanged
        {
            add
            {
                if (_otherSettingsChanged != null)
                {
                    _otherSettingsChanged -= value;
                }

                _otherSettingsChanged += value;
            }
            remove
            {
                if (_otherSettingsChanged != null)
                {
                    _otherSettingsChanged -= value;
                }
            }
        }

        #region PrivateVars

        /// <summary>
        /// Type converter attached to every bool property in this class, so a component-model
        /// editor shows and accepts the German words for yes and no instead of True and False. It
        /// inherits BooleanConverter, so the list of standard values (true and false) still comes
        /// from the base class, and each entry is displayed through the ConvertTo override below.
        /// </summary>
        private class BoolYesNoConverter : BooleanConverter
        {
            public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destType)
            {
                // destType is never consulted and value is cast straight to bool: false gives
                // "Nein" and true gives "Ja". The cast expects a boxed bool, which the bool
                // properties supply.
                if ((bool)value == false)
                {
                    return "Nein";
                }
                else
                {
                    return "Ja";
                }
            }

            public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
            {
                // Only the exact, case-sensitive text "Ja" converts to true. Any other string,
                // such as "ja", "Nein" or an empty string, converts to false. Because of this
                // strict match, the word ConvertTo produces for true and the word this method
                // accepts have to stay identical, or a value displayed as yes would read back as
                // false.
                return ((string)value == "Ja");
            }
        }

        /// <summary>
        /// Holds the object that Instance returns. It is created on first access, and Dispose sets
        /// it back to null so that the next access builds and loads a fresh object.
        /// </summary>
        private static MelviLiaSettings _singleInstance;
        /// <summary>
        /// This is the only initializer that affects a constructed object. ReadFromRegistry passes
        /// the current value of _datenCryptKey as the default argument of its own read, so this
        /// text is what that call receives as its default.
        /// </summary>
        private string _datenCryptKey = "Standard Key Phrase zur Verschlüsselung";
        /// <summary>
        /// The initializers on this and the following e-mail string fields are overwritten when the
        /// constructor runs ReadFromRegistry, so the defaults that count are the arguments passed
        /// there. For example, _emailAbsender starts as "Ihr Name", but the read for it passes
        /// "Vorname Nachname" as its default.
        /// </summary>
        private string _emailAbsender = "Ihr Name";
        private string _emailAnrede = "Hallo ";
        private string _emailAdresse = "ihrname@ihrserver.de";
        private string _emailBenutzername = "benutzername";
        private string _emailPasswort = "geheim";
        private string _emailPostausgangsserver = "smtp.1und1.de";
        private string _emailGrussFloskel = "Mit freundlichen Grüßen,";
        /// <summary>
        /// The five footer fields start empty and have plain setters, unlike most fields here.
        /// Changing a footer line raises neither change event, and the new text reaches the
        /// registry only when Dispose saves.
        /// </summary>
        private string _emailFooter1 = String.Empty;
        private string _emailFooter2 = String.Empty;
        private string _emailFooter3 = String.Empty;
        private string _emailFooter4 = String.Empty;
        private string _emailFooter5 = String.Empty;

        // registry key for the data passphrase entry
        private const string DatenSettingCrypKeyKey = "melviLia_DatenCryptKey";

        /// <summary>
        /// Each setting is a field paired with a value-name constant, and ReadFromRegistry and
        /// SaveToRegistry use the same constant. Renaming a constant's string therefore moves where
        /// the value is stored, and an entry saved under the old name is no longer read.
        /// </summary>
        private int _emailMaxCountImagesPerMail = 5;
        private const string EmailSettingMaxCountImagesKey = "melviLia_EmailMaxCountImages";

        /// <summary>
        /// Attachment limit in megabytes per mail. Like the image count, it is kept as an int
        /// entry, and the default argument at read time is 5.
        /// </summary>
        private int _emailMaxSizeAttachmentsInMbPerMail = 5;
        private const string EmailSettingMaxSizeAttachmentsInMbKey = "melviLia_EmailMaxSizeAttachmentsInMb";

        /// <summary>
        /// All value names here begin with melviLia_ and share MiveniaRegistryKey. Each string has
        /// to be distinct, because two settings with the same value name would overwrite each other
        /// when SaveToRegistry runs.
        /// </summary>
        private const string EmailSettingAbsenderKey = "melviLia_EmailAbsender";
        private const string EmailSettingEmailAdresseKey = "melviLia_EmailAdresseAbsender";
        private const string EmailSettingEmailAnredeKey = "melviLia_EmailAnrede";
        private const string EmailSettingEmailBenutzernameKey = "melviLia_EmailBenutzername";
        private const string EmailSettingEmailPasswortKey = "melviLia_EmailPasswort";
        private const string EmailSettingPostausgangsServerKey = "melviLia_EmailPostausgangsserver";
        private const string EmailSettingGrussFloskelKey = "melviLia_EmailGrussfloskel";
        private const string EmailSettingShowMiveniaMetadataKey = "melviLia_EmailShowMiveniaMetadata";
        private const string EmailSettingShowIPTCMetadataKey = "melviLia_EmailShowIPTCMetadata";
        private const string EmailSettingShowExifMetadataKey = "melviLia_EmailShowExifMetadata";
        private const string EmailSettingShowFileMetadatsKey = "melviLia_EmailShowFileMetadata";
        private const string EmailSettingShowDetailMetadatsKey = "melviLia_EmailShowDetailMetadata";
        /// <summary>
        /// The field starts as false, but ReadFromRegistry passes true as its default argument and
        /// assigns the result. The initializer therefore never reaches a caller, and the value
        /// after construction is whatever that read returns.
        /// </summary>
        private bool _emailSslVerwenden;
        private const string EmailSettingUseSslKey = "melviLia_EmailUseSsl";
        /// <summary>
        /// The SSL port is a separate setting from _emailSslVerwenden. It is loaded, edited and
        /// saved on its own, whether or not SSL is switched on.
        /// </summary>
        private int _emailSslPort = 587;
        private const string EmailSettingSslPortKey = "melviLia_EmailSslPort";
        /// <summary>
        /// The five e-mail metadata flags appear as Ja or Nein. Like the other e-mail settings,
        /// their setters raise ConnectionSettingsChanged, not OtherSettingsChanged.
        /// </summary>
        private bool _emailShowMiveniaMetadata;
        private bool _emailShowIPTCMetadata;
        private bool _emailShowExifMetadata;
        private bool _emailShowFileMetadata;
        private bool _emailShowDetailMetadata;
        private const string EmailSettingFooter1Key = "melviLia_EmailFooter1";
        private const string EmailSettingFooter2Key = "melviLia_EmailFooter2";
        private const string EmailSettingFooter3Key = "melviLia_EmailFooter3";
        private const string EmailSettingFooter4Key = "melviLia_EmailFooter4";
        private const string EmailSettingFooter5Key = "melviLia_EmailFooter5";

        /// <summary>
        /// FTP connection values. Server, user name and password start as null until
        /// ReadFromRegistry assigns them. The timeout and port initializers, 10 seconds and port
        /// 21, equal the default arguments used at load time.
        /// </summary>
        private string _ftpServer;
        private string _ftpUsername;
        private string _ftpUserPassword;
        private int _ftpTimeoutSeconds = 10;
        private int _ftpPort = 21;
        /// <summary>
        /// Binary transfer flag, read with false as its default argument. It is declared with the
        /// Boolean alias, which is the same type as bool, so it is saved through the same bool
        /// overload as the other flags.
        /// </summary>
        private Boolean _ftpModusBinaer;
        private const string FtpSettingServerKey = "melviLia_FtpServer";
        private const string FtpSettingBenutzernameKey = "melviLia_FtpBenutzername";
        private const string FtpSettingPasswortKey = "melviLia_FtpPasswort";
        private const string FtpSettingTimeoutSecondsKey = "melviLia_FtpTimeout";
        private const string FtpSettingPortKey = "melviLia_FtpPort";
        private const string FtpSettingModusBinaerKey = "melviLia_FtpBinaer";

        /// <summary>
        /// Cloud API identifiers and secrets. The two IDs are read and written without the trailing
        /// true argument, while the two secrets pass it in both the load and the save.
        /// </summary>
        private string _cloudGoogleClientId;
        private string _cloudGoogleClientSecret;
        private string _cloudDropBoxAppId;
        private string _cloudDropBoxAppSecret;
        private const string CloudSettingGoogleClientIDKey = "melviLia_GoogleClientID";
        private const string CloudSettingGoogleClientSecretKey = "melviLia_GoogleClientSecret";
        private const string CloudSettingDropBoxAppIDKey = "melviLia_DropBoxAppID";
        private const string CloudSettingDropBoxAppSecretKey = "melviLia_DropBoxAppSecret";

        // SocialMedia
        private string _socialMediaFacebookClientId;
        /// <summary>
        /// Per-service credential fields. For Facebook, Twitter and Flickr, the IDs and keys are
        /// read and written without the trailing true argument and the secrets with it. All three
        /// Tumblr values, including the client ID and blog name, pass it.
        /// </summary>
        private string _socialMediaFacebookClientSecret;

        /// <summary>
        /// Twitter uses four values: consumer key and consumer secret, plus access token and access
        /// token secret. Each has its own property and registry entry, and each setter raises
        /// ConnectionSettingsChanged.
        /// </summary>
        private string _socialMediaTwitterConsumerKey;
        private string _socialMediaTwitterConsumerSecret;
        private string _socialMediaTwitterAccessToken;
        private string _socialMediaTwitterAccessTokenSecret;

        private string _socialMediaFlickrClientId;
        private string _socialMediaFlickrClientSecret;

        private string _socialMediaTumblrClientId;
        private string _socialMediaTumblrClientSecret;
        private string _socialMediaTumblrBlogname;

        /// <summary>
        /// The hashtag flags decide whether categories, locations and keywords are formatted as
        /// hashtags. All three are read with false as their default argument and raise
        /// OtherSettingsChanged when changed.
        /// </summary>
        private bool _socialMediaKategorienAlsHashtag;
        private bool _socialMediaOrteAlsHashtag;
        private bool _socialMediaSchlagworteAlsHashtag;
        private bool _socialMediaShowAutor;
        private bool _socialMediaShowPersons;
        private bool _socialMediaShowLocations;
        private bool _socialMediaShowKeywords;
        private bool _socialMediaShowCategories;
        private bool _socialMediaShowDescription;
        private bool _socialMediaShowCopyright;
        private bool _socialMediaShowFooter;

        private string _socialMediaCopyright;
        private string _socialMediaFooter;

        private const string SocialMediaSettingFacebookClientIDKey = "melviLia_FacebookClientID";
        private const string SocialMediaSettingFacebookClientSecretKey = "melviLia_FacebookClientSecret";

        private const string SocialMediaSettingFlickrClientIDKey = "melviLia_FlickrClientID";
        private const string SocialMediaSettingFlickrClientSecretKey = "melviLia_FlickrClientSecret";

        private const string SocialMediaSettingTwitterConsumerKeyKey = "melviLia_TwitterConsumerKey";
        private const string SocialMediaSettingTwitterConsumerSecretKey = "melviLia_TwitterConsumerSecret";
        private const string SocialMediaSettingTwitterAccessTokenKey = "melviLia_TwitterAccessToken";
        private const string SocialMediaSettingTwitterAccessTokenSecretKey = "melviLia_TwitterAccessTokenSecret";

        /// <summary>
        /// The Tumblr value names use the prefix melviLia_socialMedia rather than the service-name
        /// pattern of the other credentials. Anything that looks these entries up by name has to
        /// use these exact strings.
        /// </summary>
        private const string SocialMediaSettingTumblrClientId = "melviLia_socialMediaTumblrClientId";
        private const string SocialMediaSettingTumblrClientSecret = "melviLia_socialMediaTumblrClientSecret";
        private const string SocialMediaSettingTumblrBlogname = "melviLia_socialMediaTumblrBlogname";

        private const string SocialMediaSettingKategorienAlsHashtagKey = "melviLia_SocialMediaKategorienAlsHashtag";
        private const string SocialMediaSettingOrteAlsHashtagKey = "melviLia_SocialMediaOrteAlsHashtag";
        private const string SocialMediaSettingSchlagworteAlsHashtagKey = "melviLia_SocialMediaSchlagworteAlsHashtag";
        private const string SocialMediaSettingShowAutorKey = "melviLia_SocialMediaShowAutor";
        private const string SocialMediaSettingShowPersonsKey = "melviLia_SocialMediaShowPersons";
        private const string SocialMediaSettingShowLocationsKey = "melviLia_SocialMediaShowLocations";
        private const string SocialMediaSettingShowKeywordsKey = "melviLia_SocialMediaShowKeywords";
        private const string SocialMediaSettingShowCategoriesKey = "melviLia_SocialMediaShowCategories";
        private const string SocialMediaSettingShowDescriptionKey = "melviLia_SocialMediaShowDescription";
        private const string SocialMediaSettingShowCopyrightKey = "melviLia_SocialMediaShowCopyright";
        private const string SocialMediaSettingShowFooterKey = "melviLia_SocialMediaShowFooter";
        private const string SocialMediaSettingCopyrightKey = "melviLia_SocialMediaCopyrightNote";
        private const string SocialMediaSettingFooterKey = "melviLia_SocialMediaFooter";

        #endregion PrivateVars

        #region Constructors

        /// <summary>
        /// private constructor
        /// </summary>
        private MelviLiaSettings()
        {
            // Loading in the constructor means the object is fully populated before Instance hands
            // it out. There is no public load call. The only way to reload is to call Dispose and
            // then access Instance again, and because Dispose saves first, that reload reads back
            // the values just written.
            ReadFromRegistry();
        }

        #endregion Constructors

        #region SingleInstance

        /// <summary>
        /// returns the single instance of mivenia transfer settings
        /// </summary>
        public static MelviLiaSettings Instance
        {
            // Lazy creation with the null-coalescing operator: the first access constructs the
            // object and stores it, and later accesses return that stored object until Dispose
            // clears it. Example: reading Instance, calling Instance.Dispose(), then reading
            // Instance again gives two distinct objects, and the second is freshly loaded.
            get { return _singleInstance ?? (_singleInstance = new MelviLiaSettings()); }
        }

        #endregion SingleInstance

        #region LoadSaveSettings

        /// <summary>
        /// Assigns every setting field from its value under MiveniaRegistryKey, one
        /// RegistryAccessor call per setting, using the read method that matches the field's type.
        /// Each call passes the subkey, the value-name constant and a default argument. The
        /// credential reads add a trailing true, which SaveToRegistry mirrors on the matching
        /// write. Fields are assigned directly rather than through properties, so loading raises no
        /// change events.
        /// </summary>
        private void ReadFromRegistry()
        {
            // The default argument here is the field itself, so the passphrase initializer is the
            // default this read receives. The call also passes the trailing true, as the
            // credential reads do.
            _datenCryptKey = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                             DatenSettingCrypKeyKey,
                                                             _datenCryptKey,
                                                             true);
            // Both integer limits are read with 5 as their default argument, and the returned int
            // is assigned as is.
            _emailMaxCountImagesPerMail = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey,
                                                                       EmailSettingMaxCountImagesKey,
                                                                       5);
            _emailMaxSizeAttachmentsInMbPerMail = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey,
                                                                              EmailSettingMaxSizeAttachmentsInMbKey,
                                                                              5);
            // Sender name, greeting and closing phrase are read without the trailing true
            // argument. Address, user name, password and outgoing server below pass it.
            _emailAbsender = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                             EmailSettingAbsenderKey,
                                                             "Vorname Nachname");
            // The default argument for the greeting is "Hallo" without the trailing space that the
            // _emailAnrede initializer has. The initializer is replaced by the result of this call
            // either way.
            _emailAnrede = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                           EmailSettingEmailAnredeKey,
                                                           "Hallo");
            _emailAdresse = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingEmailAdresseKey,
                                                            "ihrname@ihrserver.de",
                                                            true);
            _emailBenutzername = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                 EmailSettingEmailBenutzernameKey,
                                                                 "Benutzername",
                                                                 true);
            _emailPasswort = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingEmailPasswortKey,
                                                            "***",
                                                            true);
            _emailPostausgangsserver = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                       EmailSettingPostausgangsServerKey,
                                                                       "smtp.1und1.de",
                                                                       true);
            _emailGrussFloskel = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                 EmailSettingGrussFloskelKey,
                                                                 "Mit freundlichen Grüßen,");
            // All five e-mail metadata flags use true as their default argument, even though their
            // fields start as false.
            _emailShowMiveniaMetadata = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                     EmailSettingShowMiveniaMetadataKey,
                                                                     true);
            _emailShowIPTCMetadata = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                   EmailSettingShowIPTCMetadataKey,
                                                                   true);
            _emailShowExifMetadata = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                   EmailSettingShowExifMetadataKey,
                                                                   true);
            _emailShowFileMetadata = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                   EmailSettingShowFileMetadatsKey,
                                                                   true);
            _emailShowDetailMetadata = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                     EmailSettingShowDetailMetadatsKey,
                                                                     true);
            // SSL use is read with true as its default argument and the port with 587. The two
            // values are independent entries.
            _emailSslVerwenden = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                               EmailSettingUseSslKey,
                                                               true);
            _emailSslPort = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey,
                                                         EmailSettingSslPortKey,
                                                         587);
            // The five footer lines are read with an empty default argument and without the
            // trailing flag.
            _emailFooter1 = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingFooter1Key,
                                                            "");
            _emailFooter2 = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingFooter2Key,
                                                            "");
            _emailFooter3 = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingFooter3Key,
                                                            "");
            _emailFooter4 = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingFooter4Key,
                                                            "");
            _emailFooter5 = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                            EmailSettingFooter5Key,
                                                            "");
            // FTP server and user name are read without the trailing true argument. Of the FTP
            // values, only the password below passes it.
            _ftpServer = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                         FtpSettingServerKey,
                                                         "ftp.vendor.example");
            _ftpUsername = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                           FtpSettingBenutzernameKey,
                                                          "Benutzername");
            _ftpUserPassword = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                              FtpSettingPasswortKey,
                                                              "***",
                                                              true);
            // Timeout in seconds is read with 10 as its default argument and the port with 21, the
            // same values as the field initializers. The binary flag follows with false.
            _ftpTimeoutSeconds = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey,
                                                              FtpSettingTimeoutSecondsKey,
                                                             10);
            _ftpPort = RegistryAccessor.HKCUReadInt(MiveniaRegistryKey,
                                                   FtpSettingPortKey,
                                                   21);
            _ftpModusBinaer = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                           FtpSettingModusBinaerKey,
                                                           false);

            // The cloud IDs use string.Empty as their default argument and no trailing flag. Their
            // secrets add the trailing true.
            _cloudGoogleClientId = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                    CloudSettingGoogleClientIDKey,
                                                                    string.Empty);

            _cloudGoogleClientSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                      CloudSettingGoogleClientSecretKey,
                                                                      string.Empty,
                                                                      true);

            _cloudDropBoxAppId = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                    CloudSettingDropBoxAppIDKey,
                                                                    string.Empty);

            _cloudDropBoxAppSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                      CloudSettingDropBoxAppSecretKey,
                                                                      string.Empty,
                                                                      true);

            // These flags have no field initializers, so the true or false passed here is the only
            // default each one has. This read, not the field declaration, decides the starting
            // state.
            _socialMediaShowAutor = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                  SocialMediaSettingShowAutorKey,
                                                                  true);
            _socialMediaShowPersons = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                    SocialMediaSettingShowPersonsKey,
                                                                    false);
            _socialMediaShowKeywords = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                     SocialMediaSettingShowKeywordsKey,
                                                                     false);
            _socialMediaShowLocations = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                      SocialMediaSettingShowLocationsKey,
                                                                      false);
            _socialMediaShowCategories = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                       SocialMediaSettingShowCategoriesKey,
                                                                       false);
            _socialMediaShowDescription = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                        SocialMediaSettingShowDescriptionKey,
                                                                        true);
            _socialMediaShowFooter = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                   SocialMediaSettingShowFooterKey,
                                                                   true);
            _socialMediaShowCopyright = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                      SocialMediaSettingShowCopyrightKey,
                                                                      true);
            _socialMediaCopyright = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                    SocialMediaSettingCopyrightKey,
                                                                    "(C) ");
            _socialMediaFooter = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                 SocialMediaSettingFooterKey,
                                                                 "posted with mivenia - www.vendor.example");

            // Facebook, Flickr and Twitter IDs, keys and access token are read without the
            // trailing true. Their secrets, including the Twitter access token secret, pass it.
            _socialMediaFacebookClientId = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                           SocialMediaSettingFacebookClientIDKey,
                                                                           string.Empty);

            _socialMediaFacebookClientSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                               SocialMediaSettingFacebookClientSecretKey,
                                                                               string.Empty,
                                                                               true);

            _socialMediaFlickrClientId = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                         SocialMediaSettingFlickrClientIDKey,
                                                                         string.Empty);

            _socialMediaFlickrClientSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                             SocialMediaSettingFlickrClientSecretKey,
                                                                             string.Empty,
                                                                             true);

            _socialMediaTwitterConsumerKey = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                             SocialMediaSettingTwitterConsumerKeyKey,
                                                                             string.Empty);

            _socialMediaTwitterConsumerSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                                SocialMediaSettingTwitterConsumerSecretKey,
                                                                                string.Empty,
                                                                                true);

            _socialMediaTwitterAccessToken = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                             SocialMediaSettingTwitterAccessTokenKey,
                                                                             string.Empty);

            _socialMediaTwitterAccessTokenSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                                   SocialMediaSettingTwitterAccessTokenSecretKey,
                                                                                   string.Empty,
                                                                                   true);

            // All three Tumblr values, including the client ID and the blog name, are read with
            // the trailing true argument, unlike the IDs of the other services.
            _socialMediaTumblrClientId = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                         SocialMediaSettingTumblrClientId,
                                                                         string.Empty,
                                                                         true);

            _socialMediaTumblrClientSecret = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                             SocialMediaSettingTumblrClientSecret,
                                                                             string.Empty,
                                                                             true);

            _socialMediaTumblrBlogname = RegistryAccessor.HKCUReadString(MiveniaRegistryKey,
                                                                         SocialMediaSettingTumblrBlogname,
                                                                         string.Empty,
                                                                         true);

            // The three hashtag flags are read last, each with false as its default argument.
            _socialMediaKategorienAlsHashtag = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                             SocialMediaSettingKategorienAlsHashtagKey,
                                                                             false);
            _socialMediaOrteAlsHashtag = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                       SocialMediaSettingOrteAlsHashtagKey,
                                                                       false);
            _socialMediaSchlagworteAlsHashtag = RegistryAccessor.HKCUReadBool(MiveniaRegistryKey,
                                                                              SocialMediaSettingSchlagworteAlsHashtagKey,
                                                                              false);
        }

        /// <summary>
        /// Writes every setting field back under the same value-name constants used for loading,
        /// and each field's type picks the string, int or bool overload of HKCUWrite. All values
        /// are written on every save, including unchanged ones. It is private and called only from
        /// Dispose, so property changes reach the registry only when the object is disposed. If one
        /// write throws, the writes after it are skipped and Dispose never reaches the line that
        /// clears the instance.
        /// </summary>
        private void SaveToRegistry()
        {
            // The passphrase is written with the trailing true, matching its read.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      DatenSettingCrypKeyKey,
                                      _datenCryptKey,
                                      true);
            // Overload resolution picks the int write from the field's declared type, so changing
            // a field from int to string would switch it to the string overload and change what
            // the read method finds.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingMaxCountImagesKey,
                                      _emailMaxCountImagesPerMail);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingMaxSizeAttachmentsInMbKey,
                                      _emailMaxSizeAttachmentsInMbPerMail);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingAbsenderKey,
                                      _emailAbsender);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingEmailAnredeKey,
                                      _emailAnrede);
            // Address, user name, password and outgoing server are written with the trailing true,
            // the same four e-mail values that are read with it.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingEmailAdresseKey,
                                      _emailAdresse,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingEmailBenutzernameKey,
                                      _emailBenutzername,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingEmailPasswortKey,
                                      _emailPasswort,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingPostausgangsServerKey,
                                      _emailPostausgangsserver,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingGrussFloskelKey,
                                      _emailGrussFloskel);
            // Every bool flag is written whether or not it was edited, so a save rewrites the
            // whole set rather than only the changed entries.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingShowMiveniaMetadataKey,
                                      _emailShowMiveniaMetadata);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingShowIPTCMetadataKey,
                                      _emailShowIPTCMetadata);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingShowExifMetadataKey,
                                      _emailShowExifMetadata);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingShowFileMetadatsKey,
                                      _emailShowFileMetadata);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingShowDetailMetadatsKey,
                                      _emailShowDetailMetadata);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingUseSslKey,
                                      _emailSslVerwenden);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingSslPortKey,
                                      _emailSslPort);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingFooter1Key,
                                      _emailFooter1);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingFooter2Key,
                                      _emailFooter2);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingFooter3Key,
                                      _emailFooter3);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingFooter4Key,
                                      _emailFooter4);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      EmailSettingFooter5Key,
                                      _emailFooter5);
            // The FTP block writes the timeout and password first, in a different order from the
            // load. Each entry is written separately by name. Only the password carries the
            // trailing true.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      FtpSettingTimeoutSecondsKey,
                                      _ftpTimeoutSeconds);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      FtpSettingPasswortKey,
                                      _ftpUserPassword,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      FtpSettingServerKey,
                                      _ftpServer);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      FtpSettingBenutzernameKey,
                                      _ftpUsername);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      FtpSettingModusBinaerKey,
                                      _ftpModusBinaer);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      FtpSettingPortKey,
                                      _ftpPort);

            // The social-media display flags and texts are written without the trailing flag, as
            // they are read.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowAutorKey,
                                      _socialMediaShowAutor);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowPersonsKey,
                                      _socialMediaShowPersons);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowKeywordsKey,
                                      _socialMediaShowKeywords);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowLocationsKey,
                                      _socialMediaShowLocations);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowCategoriesKey,
                                      _socialMediaShowCategories);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowDescriptionKey,
                                      _socialMediaShowDescription);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowCopyrightKey,
                                      _socialMediaShowCopyright);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingShowFooterKey,
                                      _socialMediaShowFooter);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingCopyrightKey,
                                      _socialMediaCopyright);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingFooterKey,
                                      _socialMediaFooter);

            // Each service ID is written without the flag and its secret with the trailing true,
            // the same split as in ReadFromRegistry.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingFacebookClientIDKey,
                                      _socialMediaFacebookClientId);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingFacebookClientSecretKey,
                                      _socialMediaFacebookClientSecret,
                                      true);

            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingFlickrClientIDKey,
                                      _socialMediaFlickrClientId);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingFlickrClientSecretKey,
                                      _socialMediaFlickrClientSecret,
                                      true);

            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTwitterConsumerKeyKey,
                                      _socialMediaTwitterConsumerKey);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTwitterConsumerSecretKey,
                                      _socialMediaTwitterConsumerSecret,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTwitterAccessTokenKey,
                                      _socialMediaTwitterAccessToken);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTwitterAccessTokenSecretKey,
                                      _socialMediaTwitterAccessTokenSecret,
                                      true);

            // All three Tumblr entries are written with the trailing true, matching their reads.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTumblrClientId,
                                      _socialMediaTumblrClientId,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTumblrClientSecret,
                                      _socialMediaTumblrClientSecret,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingTumblrBlogname,
                                      _socialMediaTumblrBlogname,
                                      true);

            // The hashtag flags go through the bool overload.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingKategorienAlsHashtagKey,
                                      _socialMediaKategorienAlsHashtag);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingOrteAlsHashtagKey,
                                      _socialMediaOrteAlsHashtag);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      SocialMediaSettingSchlagworteAlsHashtagKey,
                                      _socialMediaSchlagworteAlsHashtag);

            // The cloud values are written last. The IDs are written without the flag and the
            // secrets with it.
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      CloudSettingGoogleClientIDKey,
                                      _cloudGoogleClientId);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      CloudSettingGoogleClientSecretKey,
                                      _cloudGoogleClientSecret,
                                      true);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      CloudSettingDropBoxAppIDKey,
                                      _cloudDropBoxAppId);
            RegistryAccessor.HKCUWrite(MiveniaRegistryKey,
                                      CloudSettingDropBoxAppSecretKey,
                                      _cloudDropBoxAppSecret,
                                      true);
        }

        #endregion LoadSaveSettings

        #region Properties

        // datenSettings:
        /// <summary>
        /// Passphrase (DataSettings), relevant for crypting and decrypting
        /// </summary>
        [DisplayName("Passphrase"),
         Browsable(true),
         ReadOnly(false),
         Description("Eine nicht leere Zeichenfolge (z.B. deutscher Satz) den Sie sich gut merken können. Dieser wird zur Ver- und Entschlüsselung der Dateien verwendet"),
         Category("Daten")]
        public string DatenPassPhase
        {
            // Returns the passphrase as loaded or as last accepted by the setter. Unlike the other
            // properties, it is tied to neither change event.
            get { return _datenCryptKey; }
            set
            {
                // Null and empty input are ignored without an error, and the previous passphrase
                // stays. Clearing the entry in the property grid therefore leaves the old value in
                // place.
                if (!String.IsNullOrEmpty(value))
                {
                    // The value is trimmed before it is stored, so " Mein Satz " is kept as "Mein
                    // Satz". The setter raises no event and does no equality check, so assigning
                    // the same text again just rewrites the field.
                    _datenCryptKey = value.Trim();
                }
            }
        }

        // EmailSettings
        /// <summary>
        /// EmailAdresse (EmailSettings)
        /// </summary>
        [Category("EMail"),
         DisplayName("a.)  EMail Adresse"),
         Browsable(true),
         ReadOnly(false),
         Description("Ihre Emailadresse, die zum Versenden genutzt wird. beispielsweise max.mustermann@web.de.")]
        public string EmailAdresse
        {
            get { return _emailAdresse; }
            set
            {
                // The string != operator compares by value, ordinally. Only a real text difference
                // triggers the event, so assigning the same text, or null when the field is
                // already null, does nothing.
                if (_emailAdresse != value)
                {
                    _emailAdresse = value;
                    // The field is updated before the event fires, so handlers that read
                    // EmailAdresse see the new address.
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// EmailBenutzername (EmailSettings)
        /// </summary>
        [Category("EMail"),
         DisplayName("b.)  EMail Benutzername"),
         Browsable(true),
         ReadOnly(false),
         Description("Ihr Benutzername zur Verwendung mit der angegebeen EMailadresse. Mit diesem Benutzernamen erfolgt die Anmeldung am angegebenen EmailPostausgangsserver.")]
        public string EmailBenutzername
        {
            get { return _emailBenutzername; }
            set
            {
                // The comparison is case-sensitive: changing only letter case, for example from
                // "user" to "User", counts as a change and raises ConnectionSettingsChanged.
                if (_emailBenutzername != value)
                {
                    _emailBenutzername = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// EmailPasswort (EmailSettings)
        /// </summary>
        [Category("EMail"),
         DisplayName("c.)  EMail Passwort"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Ihr Passwort zur Verwendung der EMailadresse. Dieses Passwort wird zur Anmeldung am EmailPostausgangsserver bei der Nutzung der angegebenen EMailadresse verwendet.")]
        public string EmailPasswort
        {
            // PasswordPropertyText masks the text in a property grid. The getter still returns the
            // stored string unchanged, and it is saved with the trailing true.
            get { return _emailPasswort; }
            set
            {
                if (_emailPasswort != value)
                {
                    _emailPasswort = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// EmailPostausgangsserverAdresse (EmailSettings)
        /// e.g. smtp.1und1.de
        /// </summary>
        [Category("EMail"),
         DisplayName("d.)  Postausgangs-Server"),
         Browsable(true),
         ReadOnly(false),
         Description("Ihr EmailPostausgangsserver (z.B. smtp.1und1.de)")]
        public string EmailPostausgangsserver
        {
            get { return _emailPostausgangsserver; }
            set
            {
                // The server name is stored exactly as entered, with no trimming or format check.
                // A change raises ConnectionSettingsChanged.
                if (_emailPostausgangsserver != value)
                {
                    _emailPostausgangsserver = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// EmailAbsender (EmailSettings)
        /// Name of the sender of the mails
        /// </summary>
        [Category("EMail"),
         DisplayName("e.)  Absendername"),
         Browsable(true),
         ReadOnly(false),
         Description("Ihr Name (Vor- und Nachname), wird zum unterschreiben und als Absendername der EMail angezeigt.")]
        public string EmailAbsender
        {
            get { return _emailAbsender; }
            set
            {
                // The sender name is saved without the trailing flag. A change raises
                // ConnectionSettingsChanged, as the other e-mail values do.
                if (_emailAbsender != value)
                {
                    _emailAbsender = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// Email greeting (EmailSettings)
        /// </summary>
        [Category("EMail"),
         DisplayName("f.)  Anrede"),
         Browsable(true),
         ReadOnly(false),
         Description("Die Anrede steht als erste Zeile in der EMail und sollte mit Komma abgeschlossen sein, beispielsweise 'Hallo,' oder 'Sehr geehrte Damen und Herren,'")]
        public string Emailanrede
        {
            get { return _emailAnrede; }
            set
            {
                // The greeting is stored exactly as given. The setter does not add or check the
                // closing comma that the description asks for.
                if (_emailAnrede != value)
                {
                    _emailAnrede = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// EmailGrussFloskel (EmailSettings)
        /// </summary>
        [Category("EMail"),
         DisplayName("g.)  Grußfloskel"),
         Browsable(true),
         ReadOnly(false),
         Description("Lezte Zeile der EMail, beispielsweise 'Mit freundlichen Grüßen,' oder 'Beste Grüße,'")]
        public string EmailGrussFloskel
        {
            get { return _emailGrussFloskel; }
            set
            {
                // The closing phrase follows the same compare, store and raise pattern as the
                // other e-mail strings.
                if (_emailGrussFloskel != value)
                {
                    _emailGrussFloskel = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// The letter prefixes "a.)" to "u.)" in DisplayName fix the order of entries within the
        /// EMail category in a grid that sorts by display name. A new property needs a prefix that
        /// places it where it belongs.
        /// </summary>
        [Category("EMail"),
         DisplayName("h.)  Maximale Anzahl Bilder pro Email"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, wie viele Bilder in einer einzelnen Email verschickt werden dürfen. Enthält die Transfermenge weitere Bilder, werden mehrere Emails versendet.")]
        public int EmailMaxCountImagesPerMail
        {
            get { return _emailMaxCountImagesPerMail; }
            set
            {
                // Compared by value. The setter stores any int and raises
                // ConnectionSettingsChanged only when the number actually changes.
                if (_emailMaxCountImagesPerMail != value)
                {
                    _emailMaxCountImagesPerMail = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// The megabyte limit follows the same pattern as the image count: the int is stored as
        /// given and an event is raised on change.
        /// </summary>
        [Category("EMail"),
        DisplayName("i.)  Maximale Größe des Dateianhangs einer EMail"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, wie groß (in MB) der Dateianhang zu einer einzelnen EMail sein darf. ")]
        public int EmailMaxSizeAttachmentsInMbPerMail
        {
            get { return _emailMaxSizeAttachmentsInMbPerMail; }
            set
            {
                if (_emailMaxSizeAttachmentsInMbPerMail != value)
                {
                    _emailMaxSizeAttachmentsInMbPerMail = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// TypeConverter points to the private nested BoolYesNoConverter, so this flag is shown as
        /// Ja or Nein. The same attribute is on every bool property in this class.
        /// </summary>
        [Category("EMail"),
        DisplayName("j.)  mivenia Metadaten anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob im Emailschreiben die Metadaten aus mivenia zum Bild angezeigt werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool EmailShowMiveniaMetadata
        {
            get { return _emailShowMiveniaMetadata; }
            set
            {
                // Flipping this flag raises ConnectionSettingsChanged. Reassigning the same bool
                // does nothing.
                if (_emailShowMiveniaMetadata != value)
                {
                    _emailShowMiveniaMetadata = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        [Category("EMail"),
        DisplayName("k.)  IPTC Metadaten anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob im Emailschreiben die IPTC Metadaten zum Bild angezeigt werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool EmailShowIPTCMetadata
        {
            get { return _emailShowIPTCMetadata; }
            set
            {
                // The IPTC flag follows the same compare, store and raise steps as the other
                // metadata flags.
                if (_emailShowIPTCMetadata != value)
                {
                    _emailShowIPTCMetadata = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        [Category("EMail"),
        DisplayName("l.)  Datei Metadaten anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob im Emailschreiben die Datei Metadaten zum Bild angezeigt werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool EmailShowFileMetadata
        {
            get { return _emailShowFileMetadata; }
            set
            {
                // The file-metadata flag uses the same pattern and the same event as the flags
                // around it.
                if (_emailShowFileMetadata != value)
                {
                    _emailShowFileMetadata = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        [Category("EMail"),
        DisplayName("m.)  Exif Metadaten anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob im Emailschreiben die EXIF Metadaten zum Bild angezeigt werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool EmailShowExifMetadata
        {
            get { return _emailShowExifMetadata; }
            set
            {
                // The Exif flag sits under "m.)" in the grid, after the file flag, even though its
                // field is declared before it.
                if (_emailShowExifMetadata != value)
                {
                    _emailShowExifMetadata = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        [Category("EMail"),
        DisplayName("n.)  Alle Metadaten anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob im Emailschreiben alle Metadaten zum Bild angezeigt werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool EmailShowDetailMetadata
        {
            get { return _emailShowDetailMetadata; }
            set
            {
                // Each metadata flag is independent: setting this one does not change the four
                // more specific flags.
                if (_emailShowDetailMetadata != value)
                {
                    _emailShowDetailMetadata = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// Turning SSL on or off raises ConnectionSettingsChanged. EmailSslPort is not adjusted
        /// when this flag changes.
        /// </summary>
        [Category("EMail"),
        DisplayName("o.)  Secure Sockets Layer (SSL) verwenden"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob zum Versand der Email SSL verwendet werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool EmailSslVerwenden
        {
            get { return _emailSslVerwenden; }
            set
            {
                if (_emailSslVerwenden != value)
                {
                    _emailSslVerwenden = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        [Category("EMail"),
        DisplayName("p.)  Secure Sockets Layer (SSL) verwenden"),
         Browsable(true),
         ReadOnly(false),
         Description("Wenn SSL genutzt wird, left diese Zahl den zu verwendenden Port fest. Standard SSL Port ist 587 oder 465.")]
        public int EmailSslPort
        {
            get { return _emailSslPort; }
            set
            {
                // The port is stored as any int and is independent of EmailSslVerwenden. A change
                // raises ConnectionSettingsChanged.
                if (_emailSslPort != value)
                {
                    _emailSslPort = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// The footer setters assign without comparing and raise no event, so listeners are not
        /// told about footer edits. The new text is persisted with the rest when Dispose runs.
        /// </summary>
        [Category("EMail"),
        DisplayName("q.)  EMail-Footer 1. Zeile"),
         Browsable(true),
         ReadOnly(false),
         Description("Erste Zeile des EMail Footers am Ende des Nachrictentextes")]
        public string EmailFooter1
        {
            get { return _emailFooter1; }
            set
            {
                _emailFooter1 = value;
            }
        }

        /// <summary>
        /// The second footer line is a separate field with its own value name. Setting it does not
        /// touch the other four lines.
        /// </summary>
        [Category("EMail"),
        DisplayName("r.)  EMail-Footer 2. Zeile"),
         Browsable(true),
         ReadOnly(false),
         Description("Zweite Zeile des EMail Footers am Ende des Nachrictentextes")]
        public string EmailFooter2
        {
            get { return _emailFooter2; }
            set
            {
                _emailFooter2 = value;
            }
        }

        [Category("EMail"),
        DisplayName("s.)  EMail-Footer 3. Zeile"),
         Browsable(true),
         ReadOnly(false),
         Description("Dritte Zeile des EMail Footers am Ende des Nachrictentextes")]
        public string EmailFooter3
        {
            get { return _emailFooter3; }
            set
            {
                _emailFooter3 = value;
            }
        }

        [Category("EMail"),
        DisplayName("t.)  EMail-Footer 4. Zeile"),
         Browsable(true),
         ReadOnly(false),
         Description("Vierte Zeile des EMail Footers am Ende des Nachrictentextes")]
        public string EmailFooter4
        {
            get { return _emailFooter4; }
            set
            {
                _emailFooter4 = value;
            }
        }

        /// <summary>
        /// The fifth and last footer line uses the same unconditional setter as the other four.
        /// </summary>
        [Category("EMail"),
        DisplayName("u.)  EMail-Footer 5. Zeile"),
         Browsable(true),
         ReadOnly(false),
         Description("Fünfte Zeile des EMail Footers am Ende des Nachrictentextes")]
        public string EmailFooter5
        {
            get { return _emailFooter5; }
            set
            {
                _emailFooter5 = value;
            }
        }

        //FTP Settings
        /// <summary>
        /// FtpServer (FTPSettings)
        /// </summary>
        [Category("FTP"),
        DisplayName("a.)  FTP Serveradresse"),
         Browsable(true),
         ReadOnly(false),
         Description("Die Serveradresse (URL) des FTP Servers auf den Bilder hochgeladen werden sollen. Beispiele ftp.vendor.example oder http.vendor.example")]
        public string FtpServer
        {
            get { return _ftpServer; }
            set
            {
                // A change to the server raises ConnectionSettingsChanged. The text is not trimmed
                // or checked for a scheme or host format.
                if (_ftpServer != value)
                {
                    _ftpServer = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// FtpUsername
        /// </summary>
        [Category("FTP"),
        DisplayName("b.)  FTP Benutzername"),
         Browsable(true),
         ReadOnly(false),
         Description("Ihr Benutzername zum Verbinden mit dem angegebenen FTP Server.")]
        public string FtpBenutzername
        {
            get { return _ftpUsername; }
            set
            {
                // The FTP user name is saved without the trailing flag, while FtpPassword below is
                // saved with it.
                if (_ftpUsername != value)
                {
                    _ftpUsername = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// FtpUserPassword
        /// </summary>
        [Category("FTP"),
        DisplayName("c.)  FTP Passwort"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Ihr Passwort zur Verwendung des FTP Benutzers. Dieses Passwort wird zur Anmeldung am FTP Server bei der Nutzung der angegebenen FTP Benutzers verwendet.")]
        public string FtpPassword
        {
            get { return _ftpUserPassword; }
            set
            {
                // The password is masked in the grid by PasswordPropertyText and saved with the
                // trailing true. A change raises ConnectionSettingsChanged.
                if (_ftpUserPassword != value)
                {
                    _ftpUserPassword = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// FtpTimeOut
        /// </summary>
        [Category("FTP"),
        DisplayName("d.)  Timeout"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, wie lange (in Sekunden) die FTP Verbdinung aufrechterhalten wird, wenn auf Antworten gewartet wird, während der Server ausgelastet ist.")]
        public int FtpTimeOut
        {
            get { return _ftpTimeoutSeconds; }
            set
            {
                // The value is in seconds, as the backing field name states. A changed value
                // raises ConnectionSettingsChanged.
                if (_ftpTimeoutSeconds != value)
                {
                    _ftpTimeoutSeconds = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// FtpPort
        /// default 21
        /// </summary>
        [Category("FTP"),
        DisplayName("e.)  Port"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt den Port fest, der bei FTP genutzt werden soll. Standard für FTP ist Port 21")]
        public int FtpPort
        {
            get { return _ftpPort; }
            set
            {
                // The port is stored as any int. The field initializer and the read default are
                // both 21.
                if (_ftpPort != value)
                {
                    _ftpPort = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// FtpModusBinaer
        /// </summary>
        [Category("FTP"),
        DisplayName("f.)  Binärmodus"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, die Datenübertragung im Binärmodus erfolgen soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public Boolean FtpBinaerModus
        {
            get { return _ftpModusBinaer; }
            set
            {
                // A change to transfer mode raises ConnectionSettingsChanged, and the flag appears
                // as Ja or Nein.
                if (_ftpModusBinaer != value)
                {
                    _ftpModusBinaer = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets flag that indicates wether to show author in alt text
        /// </summary>
        [Category("Social Media"),
        DisplayName("a.)  Bildautor anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob der Bildautor in der Bildbeschreibung angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowAutor
        {
            get { return _socialMediaShowAutor; }
            set
            {
                // The display flags in this category raise OtherSettingsChanged, not
                // ConnectionSettingsChanged, so a listener on the connection event is not called
                // for them.
                if (_socialMediaShowAutor != value)
                {
                    _socialMediaShowAutor = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets flag that indicates whether to show description in alt text
        /// </summary>
        [Category("Social Media"),
        DisplayName("b.)  Bildbeschreibung anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob die mivenia Bildbeschreibung in der Bildbeschreibung angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowDescription
        {
            get { return _socialMediaShowDescription; }
            set
            {
                // The description flag is read with true as its default argument, so it starts
                // enabled unless the stored value says otherwise.
                if (_socialMediaShowDescription != value)
                {
                    _socialMediaShowDescription = value;
                    OnOtherSettingsChanged();
                }
            }
        }
        /// <summary>
        /// gets or sets the flag to show persons
        /// </summary>
        [Category("Social Media"),
        DisplayName("c.)  Abgebildete Personen anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob die abgebildeten Personen in der Bildbeschreibung angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowPersons
        {
            get { return _socialMediaShowPersons; }
            set
            {
                // The persons flag is read with false as its default argument. A change raises
                // OtherSettingsChanged.
                if (_socialMediaShowPersons != value)
                {
                    _socialMediaShowPersons = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the flag to show locations
        /// </summary>
        [Category("Social Media"),
        DisplayName("d.)  Ortsangaben anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob die Ortsangaben in der Bildbeschreibung angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowLocations
        {
            get { return _socialMediaShowLocations; }
            set
            {
                // The locations flag only controls whether locations appear. Whether they are
                // written as hashtags is the separate SocialMediaOrteAlsHashtag flag.
                if (_socialMediaShowLocations != value)
                {
                    _socialMediaShowLocations = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the flag to show keywords
        /// </summary>
        [Category("Social Media"),
        DisplayName("e.)  Schlagworte anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob die Schlagworte in der Bildbeschreibung angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowKeywords
        {
            get { return _socialMediaShowKeywords; }
            set
            {
                // The keywords flag is independent of SocialMediaSchlagworteAlsHashtag. Either can
                // be on while the other is off.
                if (_socialMediaShowKeywords != value)
                {
                    _socialMediaShowKeywords = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the flag to show categories
        /// </summary>
        [Category("Social Media"),
        DisplayName("f.)  Kategorien anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob die Kategorien in der Bildbeschreibung angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowCategories
        {
            get { return _socialMediaShowCategories; }
            set
            {
                // The categories flag pairs with SocialMediaKategorienAlsHashtag in the same way
                // as keywords and locations pair with their hashtag flags.
                if (_socialMediaShowCategories != value)
                {
                    _socialMediaShowCategories = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the flag to show copyright note in alt text
        /// </summary>
        [Category("Social Media"),
        DisplayName("g.)  Copyrightnotiz anzeigen"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob die Copyright-Notiz im Kommentar angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowCopyright
        {
            get { return _socialMediaShowCopyright; }
            set
            {
                // This flag and SocialMediaCopyrightNote are saved separately. Switching the flag
                // off leaves the note text untouched.
                if (_socialMediaShowCopyright != value)
                {
                    _socialMediaShowCopyright = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the flag to show footer note in alt text
        /// </summary>
        [Category("Social Media"),
        DisplayName("h.)  Fußzeile anzeigen"),
         Browsable(true),
         ReadOnly(false),

         Description("Legt fest, ob die Fußzeile im Kommentar angegeben werden soll"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaShowFooter
        {
            get { return _socialMediaShowFooter; }
            set
            {
                // The footer flag is read with true as its default argument and raises
                // OtherSettingsChanged on change.
                if (_socialMediaShowFooter != value)
                {
                    _socialMediaShowFooter = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the copyrightnote
        /// </summary>
        [Category("Social Media"),
        DisplayName("i.)  Social Media Copyrightnotiz"),
         Browsable(true),
         ReadOnly(false),

         Description("Statische Copyrightnotiz ggf. mit Link oberhalb der Fußzeile ")]
        public string SocialMediaCopyrightNote
        {
            get { return _socialMediaCopyright; }
            set
            {
                // The note is stored as given, so the default "(C) " keeps its trailing space
                // until replaced. A change raises OtherSettingsChanged.
                if (_socialMediaCopyright != value)
                {
                    _socialMediaCopyright = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the footer
        /// </summary>
        [Category("Social Media"),
        DisplayName("j.)  Social Media Fußzeile"),
         Browsable(true),
         ReadOnly(false),
         Description("Statische Fußzeile ggf. mit Link unterhalb der Bildbeschreibung")]
        public string SocialMediaFooter
        {
            get { return _socialMediaFooter; }
            set
            {
                // The footer text raises OtherSettingsChanged on change and is written without the
                // trailing flag.
                if (_socialMediaFooter != value)
                {
                    _socialMediaFooter = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the Facebook client ID
        /// </summary>
        [Category("Social Media"),
        DisplayName("k.)  Facebook Client ID"),
         Browsable(true),
         ReadOnly(false),
         Description("Die ClientID für die Anwendung zum Zugriff auf die Facebook API, diese müssen Sie durch Ihre eigene ID ersetzen, die Sie bei Facebook erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaFacebookClientId
        {
            get { return _socialMediaFacebookClientId; }
            set
            {
                // The social-media credentials raise ConnectionSettingsChanged even though they
                // share the Social Media category with the display options. The category only
                // groups them in the grid, while the event depends on what kind of value it is.
                if (_socialMediaFacebookClientId != value)
                {
                    _socialMediaFacebookClientId = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the Facebook client secret
        /// </summary>
        [Category("Social Media"),
        DisplayName("l.)  Facebook Client Secret"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Das Client Secret für die Anwendung zum Zugriff auf die Facebook API, diese müssen Sie durch Ihre eigene ID ersetzen, die Sie bei Facebook erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaFacebookClientSecret
        {
            get { return _socialMediaFacebookClientSecret; }
            set
            {
                // The secret is masked in the grid by PasswordPropertyText and saved with the
                // trailing true.
                if (_socialMediaFacebookClientSecret != value)
                {
                    _socialMediaFacebookClientSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the consumer key of the Twitter application
        /// </summary>
        [Category("Social Media"),
        DisplayName("m.)  Twitter Consumer Key"),
         Browsable(true),
         ReadOnly(false),
         Description("Der ConsumerKey (API Key) für die Anwendung zum Zugriff auf die Twitter API, diese müssen Sie durch Ihre eigene ID ersetzen, die Sie bei Twitter erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTwitterConsumerKey
        {
            get { return _socialMediaTwitterConsumerKey; }
            set
            {
                // The consumer key is saved without the trailing flag, while its secret below is
                // saved with it.
                if (_socialMediaTwitterConsumerKey != value)
                {
                    _socialMediaTwitterConsumerKey = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the consumer secret of the Twitter application
        /// </summary>
        [Category("Social Media"),
        DisplayName("n.)  Twitter Consumer Secret"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Das Consumer Secret (API Secret) für die Anwendung zum Zugriff auf die Twitter API, dieses müssen Sie durch Ihr eigenes Secret ersetzen, das Sie bei Twitter erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTwitterConsumerSecret
        {
            get { return _socialMediaTwitterConsumerSecret; }
            set
            {
                // The consumer secret is masked in the grid, and a change raises
                // ConnectionSettingsChanged.
                if (_socialMediaTwitterConsumerSecret != value)
                {
                    _socialMediaTwitterConsumerSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the access token of the Twitter application
        /// </summary>
        [Category("Social Media"),
        DisplayName("o.)  Twitter Access Token"),
         Browsable(true),
         ReadOnly(false),
         Description("Das Access Token für die Anwendung zum Zugriff auf die Twitter API, dieses müssen Sie durch Ihr eigenes Token ersetzen, die Sie bei Twitter erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTwitterAccessToken
        {
            get { return _socialMediaTwitterAccessToken; }
            set
            {
                // The access token is saved without the trailing flag, like the consumer key.
                if (_socialMediaTwitterAccessToken != value)
                {
                    _socialMediaTwitterAccessToken = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// access token secret of the twitter application
        /// </summary>
        [Category("Social Media"),
        DisplayName("p.)  Twitter Access Token Secret"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Das Access Token Secret für die Anwendung zum Zugriff auf die Twitter API, dieses müssen Sie durch Ihr eigenes Token Secret ersetzen, die Sie bei Twitter erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTwitterAccessTokenSecret
        {
            get { return _socialMediaTwitterAccessTokenSecret; }
            set
            {
                // The access token secret is masked in the grid and saved with the trailing true.
                if (_socialMediaTwitterAccessTokenSecret != value)
                {
                    _socialMediaTwitterAccessTokenSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag to format categories as hashtags
        /// </summary>
        [Category("Social Media"),
        DisplayName("q.)  Twitter Kategorien mit Hashtag"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob Kategorien als Hashtags formatiert werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaKategorienAlsHashtag
        {
            get { return _socialMediaKategorienAlsHashtag; }
            set
            {
                // The hashtag flags sit in the Social Media category and raise
                // OtherSettingsChanged.
                if (_socialMediaKategorienAlsHashtag != value)
                {
                    _socialMediaKategorienAlsHashtag = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag to format keywords as hashtags
        /// </summary>
        [Category("Social Media"),
        DisplayName("r.)  Twitter Schlagworte mit Hashtag"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob Schlagworte als Hashtags formatiert werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaSchlagworteAlsHashtag
        {
            get { return _socialMediaSchlagworteAlsHashtag; }
            set
            {
                // The keyword hashtag flag is independent of whether keywords are shown at all.
                if (_socialMediaSchlagworteAlsHashtag != value)
                {
                    _socialMediaSchlagworteAlsHashtag = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the flag to format locations as hashtags
        /// </summary>
        [Category("Social Media"),
        DisplayName("s.)  Twitter Orte mit Hashtag"),
         Browsable(true),
         ReadOnly(false),
         Description("Legt fest, ob Orte als Hashtags formatiert werden sollen"),
         TypeConverter(typeof(BoolYesNoConverter))]
        public bool SocialMediaOrteAlsHashtag
        {
            get { return _socialMediaOrteAlsHashtag; }
            set
            {
                // The location hashtag flag is the last of the three hashtag options and follows
                // the same pattern.
                if (_socialMediaOrteAlsHashtag != value)
                {
                    _socialMediaOrteAlsHashtag = value;
                    OnOtherSettingsChanged();
                }
            }
        }

        /// <summary>
        /// api key of flickr
        /// </summary>
        [Category("Social Media"),
        DisplayName("t.)  Flickr Schlüssel"),
         Browsable(true),
         ReadOnly(false),
         Description("Der Schlüssel für die Anwendung zum Zugriff auf die Flickr API, diesen müssen Sie durch Ihren eigenen Schlüssel ersetzen, den Sie bei Flickr erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaFlickrClientId
        {
            get { return _socialMediaFlickrClientId; }
            set
            {
                // The Flickr key is saved without the trailing flag, and a change raises
                // ConnectionSettingsChanged.
                if (_socialMediaFlickrClientId != value)
                {
                    _socialMediaFlickrClientId = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// secret key of the flickr application
        /// </summary>
        [Category("Social Media"),
        DisplayName("u.)  Flickr Geheimer Schlüssel"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Der geheime Schlüssel für die Anwendung zum Zugriff auf die Flickr API, diesen müssen Sie durch Ihren eigenen geheimen Schlüssel ersetzen, den Sie bei Flickr erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaFlickrClientSecret
        {
            get { return _socialMediaFlickrClientSecret; }
            set
            {
                // The Flickr secret is masked in the grid and saved with the trailing true.
                if (_socialMediaFlickrClientSecret != value)
                {
                    _socialMediaFlickrClientSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// api key of the tumblr application
        /// </summary>
        [Category("Social Media"),
        DisplayName("v.)  Tumblr Schlüssel"),
         Browsable(true),
         ReadOnly(false),
         Description("Der Schlüssel für die Anwendung zum Zugriff auf die Tumblr API, diesen müssen Sie durch Ihren eigenen Schlüssel ersetzen, den Sie bei Tumblr erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTumblrClientId
        {
            get { return _socialMediaTumblrClientId; }
            set
            {
                // Unlike the Facebook, Twitter and Flickr IDs, this ID is read and written with
                // the trailing true argument.
                if (_socialMediaTumblrClientId != value)
                {
                    _socialMediaTumblrClientId = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// secret key of the tumblr application
        /// </summary>
        [Category("Social Media"),
        DisplayName("w.)  Tumblr Geheimer Schlüssel"),
         PasswordPropertyText(true),
         Browsable(true),
         ReadOnly(false),
         Description("Der geheime Schlüssel für die Anwendung zum Zugriff auf die Tumblr API, diesen müssen Sie durch Ihren eigenen geheimen Schlüssel ersetzen, den Sie bei Tumblr erhalten. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTumblrClientSecret
        {
            get { return _socialMediaTumblrClientSecret; }
            set
            {
                // The Tumblr secret is masked in the grid, and a change raises
                // ConnectionSettingsChanged.
                if (_socialMediaTumblrClientSecret != value)
                {
                    _socialMediaTumblrClientSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// blogname of the tumblr account
        /// </summary>
        [Category("Social Media"),
        DisplayName("x.)  Tumblr Blogname"),
         Browsable(true),
         ReadOnly(false),
         Description("Der eigene Tumblr-Blogname, unter dem eigene Bilder geposted werden. Weitere Hinweise dazu finden Sie in der Onlinehilfe (F1) zu mivenia Transfer.")]
        public string SocialMediaTumblrBlogname
        {
            get { return _socialMediaTumblrBlogname; }
            set
            {
                // The blog name is also read and written with the trailing true and raises
                // ConnectionSettingsChanged, even though it is a name and not a key.
                if (_socialMediaTumblrBlogname != value)
                {
                    _socialMediaTumblrBlogname = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the google cloud application client ID
        /// </summary>
        [Category("Cloud"),
        DisplayName("a.)  Google Client ID"),
         Browsable(true),
         ReadOnly(false),
         Description("Die ClientID für die Anwendung zum Zugriff auf die Google API, diese können Sie durch Ihre eigenen Daten ersetzen")]
        public string CloudGooglClientId
        {
            get { return _cloudGoogleClientId; }
            set
            {
                // The cloud values raise ConnectionSettingsChanged. The property name
                // CloudGooglClientId is what callers bind to, so renaming it affects them, while
                // the stored value name stays CloudSettingGoogleClientIDKey.
                if (_cloudGoogleClientId != value)
                {
                    _cloudGoogleClientId = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the google cloud application secret
        /// </summary>
        [Category("Cloud"),
        DisplayName("b.)  Google Client Secret"),
             PasswordPropertyText(true),
             Browsable(true),
             ReadOnly(false),
         Description("Das Client Secret für die Anwendung zum Zugriff auf die Google API, diese können Sie durch Ihre eigenen Daten ersetzen")]
        public string CloudGooglClientSecret
        {
            get { return _cloudGoogleClientSecret; }
            set
            {
                // The Google secret is masked in the grid and saved with the trailing true.
                if (_cloudGoogleClientSecret != value)
                {
                    _cloudGoogleClientSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the DropBox application ID
        /// </summary>
        [Category("Cloud"),
        DisplayName("c.)  DropBox App ID"),
         Browsable(true),
         ReadOnly(false),
         Description("Die App ID für die Anwendung zum Zugriff auf die DropBox API, diese können Sie durch Ihre eigenen Daten ersetzen")]
        public string CloudDropBoxAppId
        {
            get { return _cloudDropBoxAppId; }
            set
            {
                // The DropBox ID is saved without the trailing flag, and a change raises
                // ConnectionSettingsChanged.
                if (_cloudDropBoxAppId != value)
                {
                    _cloudDropBoxAppId = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        /// <summary>
        /// gets or sets the  DropBox application secret
        /// </summary>
        [Category("Cloud"),
        DisplayName("d.)  DropBox App Secret"),
         Browsable(true),
         ReadOnly(false),
         PasswordPropertyText(true),
         Description("Das App Secret für die Anwendung zum Zugriff auf die DropBox API, diese können Sie durch Ihre eigenen Daten ersetzen")]
        public string CloudDropBoxSecret
        {
            get { return _cloudDropBoxAppSecret; }
            set
            {
                // The DropBox secret is masked in the grid and saved with the trailing true.
                if (_cloudDropBoxAppSecret != value)
                {
                    _cloudDropBoxAppSecret = value;
                    OnConnectionSettingsChanged();
                }
            }
        }

        #endregion Properties

        #region IDisposable Members

        /// <summary>
        /// implements the IDisposable interface
        /// </summary>
        public void Dispose()
        {
            // Saves before clearing the singleton, so the next Instance access reloads the values
            // just written. The disposed object stays usable and keeps its subscribers, but
            // Instance no longer returns it. _singleInstance is set to null whether or not it
            // still refers to this object, and each Dispose call saves again.
            SaveToRegistry();
            // clr single instance
            _singleInstance = null;
        }

        #endregion IDisposable Members
    }
}
