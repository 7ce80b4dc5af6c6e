/*
 * Command that takes a CompressedTransformState and, on Execute, asks the injected IItemService to
 * load the item at that state's index.
 */
using UnityEngine;
using Svelto.ServiceLayer;

internal sealed class ItemLoaderCommand : CommandBase, ICommand
{
	CompressedTransformState _data;
	IItemService _itemService;

	public ItemLoaderCommand()
	{
	}

	[Svelto.IoC.Inject]
	public IItemService Loader
	{
		private get{return _itemService;}
		
		set{_itemService = value;}
	}

	public ICommand SetArgument<T>( T msg )
	{
		_data = msg as CompressedTransformState;

		return this;
	}

	public void Execute()
	{
		Loader.LoadItem (_data.index);
	}
}
