// Named by the owner payloads' using directives; nothing of it is used yet.
namespace lorrevia.com.BCL.DB.LogicBase
{
}
