/*
 * Holds one networking request for binding. The constructor copies id, role and content into
 * properties, and each setter hands its backing field by ref, with the new value, to
 * RaisePropertyChanged from ViewModelBase.
 */
using NorroRio.Forms.NorroRioManager.DocumentManager.Utilities;

namespace NorroRio.Forms.NorroRioManager.DocumentManager.ViewModel
{
    public class NetworkingRequestModel: ViewModelBase
    {
        /// <summary>
        /// Assigning through the properties rather than the fields sends each initial value through
        /// RaisePropertyChanged too.
        /// </summary>
        public NetworkingRequestModel(int id, int status, int role , string content)
        {
            ID = id;
            Role = role;
            Content = content;
        }

        
        int _id;
        public int ID
        {
            get { return _id; }
            set
            {
                RaisePropertyChanged(ref _id, value);
            }
        }


        int _role;
        public int Role
        {
            get { return _role; }
            set { RaisePropertyChanged(ref _role, value); }
        }

        string _content;
        public string Content
        {
            get { return _content; }
            set { RaisePropertyChanged(ref _content,value); }
        }
    }



}
