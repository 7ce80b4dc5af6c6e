using Svelto.IoC;

/// <summary>
/// Data for adding a number of cubes of one type, priced in one currency, to a cart.
/// </summary>
public sealed class AddCartButtonData
{
    /// <summary>
    /// The type of the cube.
    /// </summary>
    public CubeTypeID cubeType;

    /// <summary>
    /// The type of the currency.
    /// </summary>
    public CurrencyType currencyType;

    /// <summary>
    /// The number to add.
    /// </summary>
    public int numberToAdd;
}
