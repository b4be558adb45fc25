using System;
using System.Linq;

namespace Zensatro.Licenses.Common
{
    /// <summary>
    /// Holds only the nested HaspStatus enum, so callers name it ErrorCode.HaspStatus. The wrapper
    /// methods return plain int, and casting that int to HaspStatus gives the matching member.
    /// </summary>
    public class ErrorCode
    {
        #region 各種Enum定義

        /// <summary>
        /// Members without an explicit value are numbered from 0 in declaration order. Inserting,
        /// removing or reordering any member before MachineDisabled therefore shifts every later
        /// code. The wrapper's doc comments rely on this count, for example IncompatibleFeature
        /// being 6. The underlying type is int, so any int returned by the native calls can be cast
        /// here, even one with no member. For such a value Enum.IsDefined is false and ToString
        /// prints the bare number.
        /// </summary>
        public enum HaspStatus
        {
            /// <summary>
            /// StatusOk is 0, which is also default(HaspStatus), so an unassigned field and a zero
            /// return both read as success.
            /// </summary>
            StatusOk,                 /* Success                                */
            /// <summary>
            /// Each member's description starts in the comment to its right and continues on the
            /// lines below it, up to the next member.
            /// </summary>
            InvalidAddress,           /* Access attempt to the memory block     */
                                      /* containing the API code is             */
                                      /* invalid, or 1st parameter points to    */
                                      /* an illegal memory allocation.          */
            InvalidFeature,           /* Access attempt to a non-existing       */
                                      /* memory block inside the protection     */
                                      /* key was detected.                      */
            NotEnoughMemory,          /* Function returned because of malloc    */
                                      /* error, this error may relate to        */
                                      /* kernel driver memory allocation        */
                                      /* failure.                               */
            TooManyOpenFeatures,      /* The maximum number of memory block     */
                                      /* open requests has been exceeded,       */
                                      /* maximum number of concurrently open    */
                                      /* memory blocks is 16 (per application). */
            AccessDenied,             /* The application does not have the      */
                                      /* privilege necessary to access the      */
                                      /* requested memory block, the API        */
                                      /* function is not applicable to the      */
                                      /* specified memory block type or the     */
                                      /* memory/algorithm execution in FMA      */
                                      /* computation was aborted due to Usage   */
                                      /* Limit in the license (counter reached  */
                                      /* 0).                                    */
            IncompatibleFeature,      /* The HASP/Sentinel LDK runtime          */
                                      /* environment version is incompatible    */
                                      /* with the program module currently      */
                                      /* executing.                             */
            HaspNotFound,             /* No appropriate HASP/Sentinel LDK key   */
                                      /* could be located.                      */
            BufferTooShort,           /* 1)An output buffer or string buffer is */
                                      /*   too short, more space is needed to   */
                                      /*   process  the output.                 */
                                      /* 2)Insufficient buffer space for        */
                                      /*   returning the output (a fingerprint  */
                                      /*   or sensor readout).                  */
            InvalidHandle,            /* The 1st API function parameter points  */
                                      /* to invalid memory area or contains an  */
                                      /* invalid value.                         */
            InvalidFile,              /* The update file has an unknown file    */
                                      /* type or is corrupted.                  */
            DriverTooOld,             /* Older driver, too old to support given */
                                      /* function.                              */
            NoTime,                   /* The protection key has no clock        */
                                      /* support.                               */
            SystemError,              /* Function returned because of OS error, */
            /// <summary>
            /// DriverNotFound counts to 14. The OS-error text on the line above belongs to
            /// SystemError, which is 13.
            /// </summary>
            DriverNotFound,           /* No suitable driver was found, reinstall*/
                                      /* the HASP/Sentinel LDK runtime          */
                                      /* environment.                           */
            InvalidFormat,            /* The key containing Update Enabler      */
                                      /* could not process the requested        */
                                      /* HTTP Service.                          */
            RequestNotSupported,      /* Unsupported HTTP Request.              */
            /// <summary>
            /// InvalidUpdateObject counts to 17. KeyIdNotFound, InvalidUpdateData,
            /// UpdateNotSupported and InvalidUpdateCounter follow as 18 to 21.
            /// </summary>
            InvalidUpdateObject,      /* The License is not a Visual           */
                                      /* Studio Protection License (VSPL).      */
                                      /* Apply it on a valid VSPL License,      */
                                      /* Universal Software Protection          */
                                      /* License (USPL), or HL License As       */
                                      /* an alternative, use Sentinel LDK       */
                                      /* Run-time Setup License Converter       */
                                      /* to convert a policy into a VSPL        */
                                      /* License.                               */
            KeyIdNotFound,            /* The supplied KeyID in the update       */
                                      /* packet cannot be found on the          */
                                      /* system.  Location: Update Enabler      */
            InvalidUpdateData,        /* The supplied update packet is in the   */
                                      /* wrong format. Location: Update Enabler */
            UpdateNotSupported,       /* The backup is not a true copy of the   */
                                      /* protection key target.  Location :     */
                                      /* Update Enabler                         */
            InvalidUpdateCounter,     /* The update went out of sequence. The   */
                                      /* supplied update packet number was      */
                                      /* either skipped or applied twice.       */
            InvalidVendorCode,        /* Indicates that the API was used with a */
                                      /*  VendorCode that cannot be located.    */
                                      /*  Possible reasons: the VendorCode was  */
                                      /*  entered incorrectly, the wrong        */
                                      /*  Vendor Suite kit was installed, or    */
                                      /*  the VendorCode is deliberately made   */
                                      /*  invalid                               */
            EncryptionNotSupported,   /* Indicates that the memory is encrypted */
                                      /* differently from the API.              */
            InvalidTime,              /* Clock or counter backup information    */
                                      /* is corrupted, the key probably failed  */
                                      /* to work properly at some time.         */
            NoBatteryPower,           /* The protection key has detected low    */
                                      /* internal battery.                      */
            UpdateNoAckSpace,         /* Cannot generate acknowledgment         */
                                      /* information required by the update     */
                                      /* packet due to insufficient space in    */
                                      /* the system's memory.                   */
            TerminalServiceDetected,  /* Indicates that the function cannot     */
                                      /* be  completed in a Microsoft Terminal */
                                      /* Server session.                        */
            FeatureNotImplemented,    /* The requested function in the License  */
                                      /* has not been implemented.              */
            UnknownAlgorithm,         /* Indicates unsupported MD5 version.     */
            /// <summary>
            /// InvalidSignature counts to 30 and FeatureNotFound to 31.
            /// </summary>
            InvalidSignature,         /* Indicates an incorrect digital         */
                                      /* signature.                             */
            FeatureNotFound,          /* Requested Feature ID is not available  */
                                      /* inside the Licence.                    */
            NoLog,                    /* No log available.                      */
            /// <summary>
            /// LocalCommErr counts to 33.
            /// </summary>
            LocalCommErr,             /* Error while establishing the local     */
                                      /* connection.                            */
            UnknownVcode,             /* Unknown Vendor ID, meaning that the    */
                                      /* License cannot be applied to the key.  */
            InvalidXmlSpec,           /* The spec is not valid, and thus cannot */
                                      /* be applied.                            */
            InvalidXmlScope,          /* The scope is not valid.                */
            /// <summary>
            /// TooManyKeys counts to 37, TooManyUsers to 38 and BrokenSession to 39.
            /// </summary>
            TooManyKeys,              /* More than one leaf appears in the spec,*/
                                      /* but only one key is connected.         */
            TooManyUsers,             /* More than one user is detected on      */
                                      /* the  system, but the License is        */
                                      /* node-locked.                           */
            BrokenSession,            /* The local communication session is     */
                                      /* broken.                                */
            RemoteCommErr,            /* Error while establishing the remote    */
                                      /* connection.                            */
            FeatureExpired,           /* Indicates that a License to access the */
                                      /* feature has expired. This may happen   */
                                      /* under the following conditions:        */
                                      /*  - Software protection (Sentinel LDK)  */
                                      /*     features - The feature has an      */
                                      /*     expiration date established by     */
                                      /*     the V2C file.                      */
                                      /*  - Embedded License Manager and        */
                                      /*     Network-attached storage module    */
                                      /*     features - The Admin Control Center*/
                                      /*     shows a negative value in the      */
                                      /*     “days remaining” field. The feature*/
                                      /*     expiration has been set up in the  */
                                      /*     Embedded Flow.                     */
                                      /* Location - Sentinel LDK runtime        */
                                      /* environment                            */
            TooOldLM,                 /* The version of the Embedded License    */
                                      /*    Manager is too old.                 */
            DeviceError,              /* General (unidentified) device error.   */
            /// <summary>
            /// UpdateBlocked counts to 44.
            /// </summary>
            UpdateBlocked,            /* The update cannot be applied because   */
                                      /* it has been block-listed.              */
            TimeError,                /* The device has a time error, for       */
                                      /* example, the device clock has been     */
                                      /* modified.                              */
            SecureChannelError,       /* Generic secure channel error;          */
                                      /* more information is available from    */
                                      /* the logs.                              */
            CorruptStorage,           /* Cryptographic storage has been         */
                                      /* corrupted.                             */
            VendorLibNotFound,        /* Vendor library is not found.           */
            /// <summary>
            /// InvalidVendorLib counts to 49, and EmptyScopeResults after it is 50.
            /// </summary>
            InvalidVendorLib,         /* Invalid vendor library.                */
            EmptyScopeResults,        /* API function hasp_get_info returned    */
                                      /* HASP_EMPTY_SCOPE_RESULTS. More         */
                                      /* information is available from the      */
                                      /* logs.                                  */
            VMDetected,               /* VM detection failed, indicating that   */
                                      /* the Run-time Environment has been      */
                                      /* installed in a VM environment          */
                                      /* in which VM detection was disabled     */
                                      /* by the protection developer.           */
            HardwareModified,         /* Indicates that the platform            */
                                      /* fingerprint has changed too much       */
                                      /* for the license on the cloud           */
                                      /* protection licence manager to be       */
                                      /* used automatically.                    */
            UserDenied,               /* The end user has declined an invitation*/
                                      /* to enter credentials                   */
            UpdateTooOld,             /* The version number on the Protection   */
                                      /* key is permanent.                      */
            UpdateTooNew,             /* The version number on the update is    */
                                      /* too high.                              */
            VendorlibOld,             /* The version number on the vendor       */
                                      /* library is too old.                    */
            UploadError,              /* Upload operation has failed.           */
            /// <summary>
            /// InvalidRecipient counts to 58.
            /// </summary>
            InvalidRecipient,         /* License cannot reach the intended      */
                                      /* recipient system. Possible causes are: */
                                      /*   1. The Sentinel LDK License Manager  */
                                      /*      version on the recipient machine  */
                                      /*      being older than the HASPTime     */
                                      /*      version required for this         */
                                      /*      operation.                        */
                                      /*   2. Connectivity issues between the   */
                                      /*      current machine, where the attempt*/
                                      /*      is being made, and the recipient  */
                                      /*      machine.                          */
                                      /*   3. Insufficient permissions to make  */
                                      /*      changes (for example,             */
                                      /*      administrator privileges are not  */
                                      /*      given on the target machine).     */
            InvalidDetachAction,      /* The intended detach action on the      */
                                      /* session is not supported by the current*/
                                      /* License. Possible causes include       */
                                      /* trying to undetach or rehost a license */
                                      /* and the License does not support       */
                                      /* these actions.                         */
            TooManyProducts,          /* The License contains too many products */
                                      /* (the number may or may not be known).  */
            InvalidProduct,           /* At least one of the products in the    */
                                      /* License is invalid.                    */
            UnknownRecipient,         /* Indicates that the intended recipient  */
                                      /* of the operation is unknown, so        */
                                      /* the operation cannot proceed           */
                                      /* successfully.                          */
            InvalidDuration,          /* Invalid detach period was entered.     */
            /// <summary>
            /// CloneDetected counts to 64.
            /// </summary>
            CloneDetected,            /* A cloned Sentinel HL key has been      */
                                      /* detected.                              */
            UpdateAlreadyAdded,       /* An update attempt was made for a       */
                                      /* software-based product to which (as    */
                                      /* opposed to a specific feature), the    */
                                      /* update has already been applied.       */
            HaspInactive,             /* The driver is registered but not       */
                                      /* running.                               */
            NoDetachableFeature,      /* The detach operation was not completed */
                                      /* because no detachable features are     */
                                      /* available.                             */
            TooManyHosts,             /* The number of hosts in the detach      */
                                      /* related product specification\         */
                                      /* hardware XPath expression exceeds the  */
                                      /* limit (10) allowed for such            */
                                      /* expressions.                           */
            RehostNotAllowed,         /* Indicates that rehost is not allowed as*/
                                      /* at least one of  feature or product is */
                                      /* not detached.                          */
            LicenseRehosted,          /* The license has been rehosted at       */
                                      /* least once. In such a case, cloning    */
                                      /* is mostly likely.                      */
            RehostAlreadyApplied,     /* Indicates that rehost is already       */
                                      /* applied.                               */
            CannotReadFile,           /* Indicates that the system does not     */
                                      /* have sufficient privileges to read     */
                                      /* the specified input file. Secondly,    */
                                      /* it cannot find the input file.         */
                                      /* either the file was never              */
                                      /* created/generated (specific to         */
                                      /* re-host require response file) or      */
                                      /* was removed after its generation       */
                                      /* or read-only file system issues.       */
            ExtensionNotAllowed,      /* File extension not allowed.            */
            /// <summary>
            /// DetachDisabled counts to 74.
            /// </summary>
            DetachDisabled,           /* Indicates that detach is not           */
                                      /* possible as the license does not       */
                                      /* allow it.                              */
            RehostDisabled,           /* Indicates that re-host is not possible */
                                      /* as the License does not allow it.      */
            DetachedLicenseFound,     /* Indicates that the System already      */
                                      /* has the detached License               */
                                      /* applied.                               */
            RecipientOldLm,           /* Destination Machine has older Sentinel */
                                      /* LDK License Manager (Older than 8.x).  */
            SecureStoreIdMismatch,    /* The identity of the cryptographic      */
                                      /* storage  has changed since the machine */
                                      /* was locked. Location:                  */
                                      /* Cloud protection license manager       */
            DuplicateHostname,        /* Cannot allocate resources for an       */
                                      /* application. Another application has   */
                                      /* already allocated resources with by    */
                                      /* the same name. If
                                      /* you are applying the patch
                                      /* on a machine that already has
                                      /* Sentinel LDK License Manager
                                      /* version 8.3 or higher installed
                                      /* and you have previously
                                      /* generated an installation
                                      /* DAT file, regenerate it by
                                      /* using the Sentinel EMS
                                      /* Customization Tool.*/
            MissingLM,                /* Indicates MissingLM Error.             */
            FeatureInsufficientExecutionCount, /*Indicates Insufficient          *
                                                 *Execution count Error.        */
            ImcompatiblePlatform,          /* Indicates Incompatible Platform   */
                                           /* Error.                            */
            HaspDisabled,                  /* Indicates License is disabled     */
                                           /* because of overuse.               */
            SharingViolation,              /* Indicates NonEncryptedScope in    */
                                           /* API is sent to a restricted       */
                                           /* environment. Location- Sentinel   */
                                           /* HL Key                            */
            KilledSession,                 /* Indicates the session in which    */
                                           /* this operation was       */
                                           /* attempted was killed by the admin.*/
            VsDetected,                    /* Indicates that malware is         */
                                           /* detected in Target Machine.       */
            IdentityRequired,              /* Indicates that authentication is  */
                                           /* required, but the application did */
                                           /* not invoke the Sign In API.       */
                                           /* Location — Identity and cloud     */
                                           /* protection license manager        */
            IdentityUnauthenticated,       /* Indicates the user authentication */
                                           /* failed. Location - Identity and   */
                                           /* cloud protection license manager. */
            IdentityDisabled,              /* Indicates the Identity feature is */
                                           /* disabled. Either the cloud license*/
                                           /* manager is not running or it is   */
                                           /* not supported in the license.     */
            IdentityDenied,                /* Indicates the cloud-based login   */
                                           /* request was denied due to license */
                                           /* restrictions. Location — Identity */
                                           /* and cloud protection license      */
                                           /* manager                           */
            IdentitySharingViolation,      /* The authentication is on          */
                                           /* a restricted environment. Location*/
                                           /* - Cloud protection license manager*/
            IdentityTooManyMachines,       /* Sign In request was denied due to */
                                           /* a license restriction on the      */
                                           /* number of machines.               */
            IdentityServerNotReady,        /* Indicates the cloud-based license */
                                           /* manager is still initializing and */
                                           /* not completed.                    */
            UpdateOutOfSync,               /* Indicates that the update         */
                                           /* applied is out of order.          */
            RemoteSharingViolation,        /* Indicates that remote             */
                                           /* attestation was made on a         */
                                           /* restricted environment.           */
            CloudSessionOccupiedRemotely,  /* Indicates server has no local     */
                                           /* seats available. This is typically*/
                                           /* because there are too many remote */
                                           /* seats detached.                   */
            CloudMissingAuthorization,     /* Indicates there is no             */
                                           /* authorization for the licence ID  */
                                           /* on the cloud protection licence   */
                                           /* manager.                          */
            InvalidNetworkSeats,           /* Indicates invalid number of seats */
                                           /* for network license.              */
            NetworkDetachDisabled,         /* Indicates that re-host is disabled*/
                                           /* for network license.              */
            CloudNotSupp,                  /* Indicates that using the cloud    */
                                           /* protection license manager is not */
                                           /* permitted for this license.       */
            CloudNotTrusted,               /* Indicates that the platform       */
                                           /* identification information from   */
                                           /* the agent has been identified as  */
                                           /* spoofed, as it did not come from  */
                                           /* a trusted agent module.           */
            CloudStorageCommErr,           /* Indicates the connection between  */
                                           /* the computer and the cloud        */
                                           /* protection licence manager is     */
                                           /* broken.                           */
            IdentityExpired,               /* Indicates the user credentials    */
                                           /* have expired.                     */
            InvOption,                     /* Indicates the requested option    */
                                           /* is at least partially invalid.    */
            CloudStorageBusy,              /* Indicates the cloud               */
                                           /* protection licence manager is     */
                                           /* busy.                             */
            MachineDenied,                 /* Access to machine is denied.      */
            /// <summary>
            /// MachineDisabled is the last implicitly numbered member, 107. No member has a value
            /// from 108 to 399, so such a code casts to an unnamed HaspStatus.
            /// </summary>
            MachineDisabled,               /* Access to machine is disabled     */
                                           /* because it has been locked        */
                                           /* as a standalone machine.          */
            NoApiDylib = 400,              /* The dynamic library apis can’t be */
                                           /* loaded.                           */
            InvApiDylib = 401,             /* The dynamic library apis are      */
                                           /* invalid.                          */
            IncompleteApiDylib = 402,      /* Not all functions are             */
                                           /* implemented in the dynamic        */
                                           /* library apis.                     */
            InvalidObject = 500,           /* Indicates that the applied        */
                                           /* object is not recognized          */
                                           /* as either a license, an           */
                                           /* update, or an area.               */
            InvalidParameter = 501,        /* Indicates an invalid parameter    */
                                           /* for Protection Key API            */
                                           /* initialization. Location          */
                                           /* - Sentinel LDK RTE                */
            AlreadyLoggedIn = 502,         /* Indicates the user is already     */
                                           /* logged in while trying            */
                                           /* for remote login.                 */
                                           /* Location -Sentinel HL Key         */
            AlreadyLoggedOut = 503,        /* Indicates the user               */
                                           /* has already been logged out       */
                                           /* while trying to perform           */
                                           /* a remote logout. Location-        */
                                           /* Sentinel HL key.                  */
            OperationFailed = 525,         /* Indicates that some operation     */
                                           /* Failed. Location-                 */
                                           /* Sentinel HL Key.                  */
                                           /* Location- Sentinel HL Key         */
            NoExtensionBlock = 600,        /* The Advanced Flow does not have a */
                                           /* block for extended                */
                                           /* functionality. Location Keyspot   */
                                           /* API                               */
            InvalidPortType = 650,         /* The Default error code for        */
                                           /* keyspot port type                 */
                                           /* validation.                       */
            InvalidPort = 651,             /* The Default error code for        */
                                           /* keyspot port number               */
                                           /* validation.                       */
            NotImplemented = 698,
            /// <summary>
            /// InternalError, 699, is the highest value. The explicit values from 400 on do not
            /// depend on the counting above. A member added without a value after one of them takes
            /// that value plus one. Added after NoApiDylib, for example, it would be 401 and share
            /// InvApiDylib's value, since C# allows duplicate enum values.
            /// </summary>
            InternalError = 699,
        }
        #endregion
    }
}
