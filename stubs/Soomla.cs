// Stand-in for the Soomla Store plug-in: the scripts only name its namespace; nothing buys anything.
namespace Soomla.Store { }
