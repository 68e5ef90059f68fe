// The UI animations import this namespace; nothing in it is used.
namespace TPUIGlobalConst
{
}
