/*
 * Declares an item contract with a name, two classification strings, a read-only Budget amount, a
 * sequence, a price and a remark.
 */
namespace BudgetCompile.Library
{
    public interface ICGSBGTBase
    {
        string Name { get; set; }

        string InterfaceClassify { get; set; }

        string Classify { get; set; }

        decimal Budget { get; }

        bool IsClassify { get; set; }

        decimal Sequence { get; set; }

        decimal Price { get; set; }

        string Remark { get; set; }
    }
}
