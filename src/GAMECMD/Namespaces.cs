// Namespaces that src's files import and that hold nothing the build needs.
namespace GAMEAPP { }
namespace DataCenter { }
namespace DataTable { }
namespace GAMEDATA { }
namespace GAMEDEFINE { }
namespace GAMEPROTO { }
namespace ERROR { }
namespace SIMPLEGAMELIB { }
namespace CommandData { }
namespace CombatEntity { }
namespace DataAccess { }
namespace GAME { }
namespace QueryStruct { }
namespace SCENECMD { }
