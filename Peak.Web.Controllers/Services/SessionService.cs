/*
 * Keeps the user's current project, story and sprint as integer ids in the ASP.NET session and
 * loads the matching entity through its repository on each read. The id getters throw a
 * not-selected exception when the key is empty, and the story and sprint getters also read
 * Project, so they depend on a project being selected too. The entity setters store only the Id,
 * or null to clear the key. The back link object lives in the session as well and is created on
 * first use.
 */
using System.Web;
using Peak.Core;
using Peak.Core.DataInterfaces;
using SharpArch.Core.DomainModel;
using SharpArch.Core.PersistenceSupport;

namespace Peak.Web.Controllers.Services
{
    public class SessionService : ISessionService
    {
        /// <summary>
        /// Session keys; each holds a boxed int id, apart from the BackLink key, which holds the
        /// back link object.
        /// </summary>
        private const string CurrentProjectId = "CurrentProjectId";
	    private const string CurrentStoryId = "CurrentStoryId";
	    private const string CurrentSprintId = "CurrentSprintId";
        private const string BackLinkConst = "BackLink";
        private readonly IRepository<Project> _projectRepository;
        private readonly IRepository<Story> _storyRepository;
        private readonly IRepository<Sprint> _sprintRepository;
        private readonly IUserRepository _userRepository;

     
        public SessionService(IRepository<Project> projectRepository, IRepository<Story> storyRepository, IRepository<Sprint> sprintRepository, IUserRepository userRepository)
        {
            _projectRepository = projectRepository;
            _storyRepository = storyRepository;
            _sprintRepository = sprintRepository;
            _userRepository = userRepository;
        }

        /// <summary>
        /// The getter unboxes with an (int) cast, so the key must only ever hold an int, as both
        /// this setter and the Project setter store.
        /// </summary>
        public int ProjectId
        {
            get
            {
                if (HttpContext.Current.Session[CurrentProjectId] == null)
                {
                    throw new ProjectNotSelectedException();
                }

                return (int) HttpContext.Current.Session[CurrentProjectId];
            }
            set
            {
                HttpContext.Current.Session[CurrentProjectId] = value;
            }
        }

        public int StoryId
        {
            get
            {
                // A missing story id throws StoryNotSelectedException at once; only when an id is
                // present is Project read, which goes through ProjectId and throws
                // ProjectNotSelectedException if no project is set.
                if (HttpContext.Current.Session[CurrentStoryId] == null || Project == null)
                {
                    throw new StoryNotSelectedException();
                }

                return (int)HttpContext.Current.Session[CurrentStoryId];
                
                
            }
            set
            {
                HttpContext.Current.Session[CurrentStoryId] = value;
            }
        }

        /// <summary>
        /// Nothing is cached here: every read of Project queries the repository again with the
        /// session id.
        /// </summary>
        public Project Project
        {
            get { return _projectRepository.Get(ProjectId); }

            // Passing null clears the key, after which ProjectId throws and IsProjectSelected
            // returns false.
            set
            {
                if (value == null)
                {
                    HttpContext.Current.Session[CurrentProjectId] = null;
                    return;
                }
                HttpContext.Current.Session[CurrentProjectId] = value.Id;
            }
        }

        public Story Story
        {
            get { return _storyRepository.Get(StoryId); }
            
            set
            {
                if (value == null)
                {
                    HttpContext.Current.Session[CurrentStoryId] = null;
                    return;
                }
                    
                HttpContext.Current.Session[CurrentStoryId] = value.Id;
            }
        }

        /// <summary>
        /// Lets callers test for a project without triggering the exception that ProjectId throws.
        /// </summary>
        public bool IsProjectSelected
        {
            get { return HttpContext.Current.Session[CurrentProjectId] != null; }
        }

        public int SprintId
        {
            get
            {
                // Same order of checks as StoryId: a missing sprint id throws
                // SprintNotSelectedException before Project is read.
                if (HttpContext.Current.Session[CurrentSprintId] == null || Project == null)
                {
                    throw new SprintNotSelectedException();
                }

                return (int)HttpContext.Current.Session[CurrentSprintId];

            }
            set { HttpContext.Current.Session[CurrentSprintId] = value; }
        }

        public Sprint Sprint
        {
            get { return _sprintRepository.Get(SprintId); }

            set
            {
                if (value == null)
                {
                    HttpContext.Current.Session[CurrentSprintId] = null;
                    return;
                }

                HttpContext.Current.Session[CurrentSprintId] = value.Id;
            }
        }

        /// <summary>
        /// Created lazily, so the same BackLink instance is returned for the rest of the session
        /// once first read.
        /// </summary>
        public IBackLink BackLink
        {
            get
            {
                if (HttpContext.Current.Session[BackLinkConst] == null)
                {
                    HttpContext.Current.Session[BackLinkConst] = new BackLink();
                }
                

                return (IBackLink) HttpContext.Current.Session[BackLinkConst];
            }
        }

        /// <summary>
        /// Looked up by the current request identity name on every access.
        /// </summary>
        public User User
        {
            get
            {

                return _userRepository.GetByUserName(HttpContext.Current.User.Identity.Name);
                
            }
        }
    }

    

    
}
