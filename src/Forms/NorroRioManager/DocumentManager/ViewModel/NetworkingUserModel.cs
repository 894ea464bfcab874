/*
 * Holds one user attached to a networking request, with the user, request and role ids, mobile and
 * name. Every setter passes its backing field by ref to RaisePropertyChanged from ViewModelBase.
 * The constructor sets these values, then derives a display RoleName from RoleID.
 */
using NorroRio.Forms.NorroRioManager.DocumentManager.Utilities;

namespace NorroRio.Forms.NorroRioManager.DocumentManager.ViewModel
{
    public class NetworkingUserModel:ViewModelBase
    {
        public NetworkingUserModel(int userID,int requestID , int roleID , string userMobile , string userName)
        {
            UserID = userID;
            RequestID = requestID;
            RoleID = roleID;
            UserMobile = userMobile;
            UserName = userName;

            // Role ids 1 to 5 each map to a fixed Persian label; for example, 3 yields the third
            // label. Any other id leaves RoleName null. RoleName is derived only here, so setting
            // RoleID later does not change it.
            if (RoleID == 1) RoleName = "استاد راهنما اول";
            else if (RoleID == 2) RoleName = "استاد راهنما دوم";
            else if (RoleID == 3) RoleName = "استاد مشاور اول";
            else if (RoleID == 4) RoleName = "استاد مشاور دوم";
            else if (RoleID == 5) RoleName = "همکار";


        }

        int _userID;
        public int UserID
        {
            get { return _userID; }
            set { RaisePropertyChanged(ref _userID, value); }
        }

        int _requestID;
        public int RequestID
        {
            get { return _requestID; }
            set { RaisePropertyChanged(ref _requestID, value); }
        }

        int _roleID;
        public int RoleID
        {
            get { return _roleID; }
            set { RaisePropertyChanged(ref _roleID, value); }
        }

        string _userMobile;
        public string UserMobile
        {
            get { return _userMobile; }
            set { RaisePropertyChanged(ref _userMobile,value); }
        }

        string _userName;
        public string UserName
        {
            get { return _userName; }
            set { RaisePropertyChanged(ref _userName,value); }
        }


        string _roleName;
        public string RoleName
        {
            get { return _roleName; }
            set { RaisePropertyChanged(ref _roleName,value); }
        }
    }
}
