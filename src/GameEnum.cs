// ManagerLogo has `using GameEnum;`; nothing in it is used.
namespace GameEnum
{
}
