// Namespaces the first commit imports that hold nothing it uses.
namespace AlvoLor.Diagnostics.Commands { }
namespace AlvoLor.Diagnostics.Logging { }
namespace AlvoLor.Gameplay.Scoring { }
namespace AlvoLor.Progression.Achievements { }
namespace AlvoLor.Progression.Challenges { }
namespace AlvoLor.UI.Tweening { }
namespace AlvoLor.Utils { }
namespace DerbyBase.Gameplay.Score { }
namespace DerbyBase.Social { }
namespace DerbyBase.Menus { }
namespace DerbyBase.Online.Friends { }
namespace DerbyBase.VFX { }
namespace Derby.VR.Gameplay.GameModes { }
