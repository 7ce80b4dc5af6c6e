using System;

namespace PlayerIOClient
{
	/// <summary>
	/// Bigdb is a NOSQL database that allows your game to persist data up to a database. For more information about Player.IO Bigdb please see the <a href="http://playerio.com/documentation/bigdb">documentation</a> or the <a href="http://playerio.com/documentation/webapi">web api</a>. To access or modify Bigdbs you need to go through the devsite to create the tables and indexes required by the game. For details please see the <a href="http://playerio.com/documentation/bigdb">documentation</a>.
	/// </summary>
	public abstract class BigDB
	{
		/// <summary>
		/// Creates a new object in the Player.IO backend. Will fail with an error if the object already exists. The key generated is guaranteed to be unique.
		/// </summary>
		/// <param name="table">Name of the table the object is added to</param>
		/// <param name="key">The key for the new object. Can be null if the table uses the AutoKey method when creating an object</param>
		/// <param name="obj">The object to store in the table</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails. Please see PlayerIOError.ErrorCode set to BigDBCreateError in the API-chapter of the documentation for possible reasons.</param>
		public abstract void CreateObject(String table, String key, DatabaseObject obj, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Loads the player game object from the Player.IO backend. Player game objects are persisted per player. Different users gets different objects.
		/// </summary>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void LoadMyPlayerObject(Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Loads the object from the Player.IO backend designated by key in the table . If the object doesn't exist then a PlayerIOError(Error Message is null) with a  PlayerIOError.ErrorCode of ErrorCode.BigDBCreateError is returned.
		/// </summary>
		/// <param name="table">The name of the table containing the object to load</param>
		/// <param name="key">The key or key expression identifying the object to load. Will be null for tables using the AutoKey feature</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails. Please see PlayerIOError.ErrorCode set to BigDBCreateError in the API-chapter of the documentation for possible reasons.</param>
		public abstract void Load(String table, String key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Loads the object from the Player.IO backend designated by key in the table. If the object doesn't exist in the backend it's created.
		/// </summary>
		/// <param name="table">The name of the table containing the object to load</param>
		/// <param name="key">The key or key expression identifying the object to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void LoadOrCreate(String table, String key, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Loads the objects from the Player.IO backend designated by key in the table.
		/// The return dictionary will map the key to the object or null if no object was found in the database for that key.
		/// </summary>
		/// <param name="table">The name of the table containing the objects to load</param>
		/// <param name="keys">The keys or key expression identifying the objects to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void LoadKeys(String table, String[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Loads the objects from the Player.IO backend designated by keys in the table. Creates new objects for any key that is not found in the backend. Returns objects for all keys specified in the keys collection.
		/// </summary>
		/// <param name="table">The name of the table containing the objects to load</param>
		/// <param name="keys">The keys or key expression identifying the objects to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void LoadKeysOrCreate(String table, String[] keys, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Loads the first database object matching the index given. To be able to use this method you need an index on your table. Indexes can be created in the PlayerIO .net control panel in the games bigdb section. 
		/// </summary>
		/// <param name="table">The name of the table with the objects to load</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexValue">The index predicates (Names(["logic"]), Name,Level(["logic",50]), </param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void LoadSingle(String table, string index, Object[] indexValue, Callback<DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Load an stretch (range) of objects in an specified order. The range is determined by the two extremes: <paramref name="start"/> and <paramref name="stop"/>. If you are in doubt about the <paramref name="index"/> parameter then use the top level index instead.
		/// <para>A range query must specify at least one equality match. Suppose we have two indexes: "level" and "type". Here are some examples of valid ranges:</para>
		/// <list type="bullet">
		///	<item><description>level = 30: [null], [null, false], [null, true], [30, null], [30, null, false] and [30, null, true] </description></item>
		/// <item><description>type = 1: [1] and [1, null]</description></item>
		///	<item><description>level = 20 and type = 1: [20, null, 1] and [20, null, 1, null]</description></item>
		/// </list>
		/// <para>The following queries are *not* valid:</para>
		/// <list type="bullet">
		/// <item><description> level > 20</description></item>
		/// <item><description>type > 1</description></item>
		/// <item><description>level = 30 and type > 1</description></item>
		/// </list>
		/// </summary>
		/// <param name="table">The name of the table with the objects to load</param>
		/// <param name="limit">The maximum number of objects to load</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexPath">The index query defining the index to load from. This defines the range of objects you want to load.
		/// Null gives all, Name(["David"]) gives all david's and Name, Level(["david", 10]) gives all david's up to level 10 (but not 10).
		/// Null entries in the query mean they are free to any value in the range.</param>
		/// <param name="start">The order type. If start and stop are different then the actual order is determend from these parameters (asc or desc)</param>
		/// <param name="stop">The order type. If start and stop are different then the actual order is determend from these parameters (asc or desc)</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void LoadRange(String table, string index, Object[] indexPath, Object start, Object stop, int limit, Callback<DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Attempts to save an object into the Player.IO backend. Please see the documentation of <see cref="Player.SaveChanges"/> for really good example of how to use this method.
		/// </summary>
		/// <param name="useOptimisticLocks">If this is used then any object in the database that has been changed will be reverted to the original database state. If this flag is true the database will do collision checks before attempting to save the object.</param>
		/// <param name="fullOverwrite">If this is true the entire object will be replaced making all properties in propertydictionary null</param>
		/// <param name="createIfMissing">True if the object should be created if not found</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		/// <param name="objects">The objects to persist</param>
		protected abstract void DoSaveChanges(Boolean useOptimisticLocks, Boolean fullOverwrite, Boolean createIfMissing, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// This method issues a delete on the keys. Please consider carefully before using this method as deletion can not be reverted.
		/// </summary>
		/// <param name="table">The name of the table containing the objects to delete</param>
		/// <param name="keys">The keys or key expression identifying the objects to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		public abstract void DeleteKeys(String table, String[] keys, Callback successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// This method issues a delete on the range specified. Please consider carefully before using this method as deletion can not be reverted.
		/// </summary>
		/// <param name="table">The name of the table with the objects to delete</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexPath">The index query defining the index to delete from. This defines the range of objects you want to delete.
		/// Null gives all, Name(["David"]) deletes all david's and Name, Level(["david", 10]) deletes all david's up to level 10 (but not 10).
		/// Null entries in the query mean they are free to any value in the range.</param>
		/// <param name="successCallback">Callback if the operation succeeds</param>
		/// <param name="errorCallback">Callback if the operation fails.</param>
		/// <param name="start">The start of the range given by the index query to delete from (by default inclusive). Setting this to null is the same as not specifying the parameter.</param>
		/// <param name="stop">The stop of the range given by the index query to delete to (by default exclusive). Setting this to null is the same as not specifying the parameter.</param>
		public abstract void DeleteRange(String table, string index, Object[] indexPath, Object start, Object stop, Callback successCallback, Callback<PlayerIOError> errorCallback);

		/// <summary>
		/// Creates a new object in the Player.IO backend. Will fail with an error if the object already exists. The key generated is guaranteed to be unique.
		/// </summary>
		/// <param name="table">Name of the table the object is added to</param>
		/// <param name="key">The key for the new object. Can be null if the table uses the AutoKey method when creating an object</param>
		/// <param name="obj">The object to store in the table</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void CreateObject(String table, String key, DatabaseObject obj, Callback<DatabaseObject> successCallback) { CreateObject(table, key, obj, successCallback, null); }

		/// <summary>
		/// Loads the player game object from the Player.IO backend. Player game objects are persisted per player. Different users gets different objects.
		/// </summary>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void LoadMyPlayerObject(Callback<DatabaseObject> successCallback) { LoadMyPlayerObject(successCallback, null); }

		/// <summary>
		/// Loads the object from the Player.IO backend designated by key in the table . If the object doesn't exist then a PlayerIOError(Error Message is null) with a  PlayerIOError.ErrorCode of ErrorCode.BigDBError is returned.
		/// </summary>
		/// <param name="table">The name of the table containing the object to load</param>
		/// <param name="key">The key or key expression identifying the object to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void Load(String table, String key, Callback<DatabaseObject> successCallback) { Load(table, key, successCallback, null); }

		/// <summary>
		/// Loads the object from the Player.IO backend designated by key in the table. If the object doesn't exist in the backend it's created.
		/// </summary>
		/// <param name="table">The name of the table containing the object to load</param>
		/// <param name="key">The key or key expression identifying the object to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void LoadOrCreate(String table, String key, Callback<DatabaseObject> successCallback) { LoadOrCreate(table, key, successCallback, null); }

		/// <summary>
		/// Loads the objects from the Player.IO backend designated by key in the table.
		/// The return dictionary will map the key to the object or null if no object was found in the database for that key.
		/// </summary>
		/// <param name="table">The name of the table containing the object to load</param>
		/// <param name="keys">The keys or key expression identifying the objects to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void LoadKeys(String table, String[] keys, Callback<DatabaseObject[]> successCallback) { LoadKeys(table, keys, successCallback, null); }

		/// <summary>
		/// Loads the objects from the Player.IO backend designated by keys in the table. Creates new objects for any key that is not found in the backend. Returns objects for all keys specified in the keys collection.
		/// </summary>
		/// <param name="table">The name of the table containing the object to load</param>
		/// <param name="keys">The keys or key expression identifying the object to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void LoadKeysOrCreate(String table, String[] keys, Callback<DatabaseObject[]> successCallback) { LoadKeysOrCreate(table, keys, successCallback, null); }

		/// <summary>
		/// Loads the first database object matching the index given. To be able to use this method you need an index on your table. Indexes can be created in the PlayerIO .net control panel in the games bigdb section. 
		/// </summary>
		/// <param name="table">The name of the table with the objects to load</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexValue">The index predicates (Names(["logic"]), Name,Level(["logic",50]), </param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void LoadSingle(String table, string index, Object[] indexValue, Callback<DatabaseObject> successCallback) { LoadSingle(table, index, indexValue, successCallback, null); }

		/// <summary>
		/// Load an stretch (range) of objects in an specified order. The range is determined by the two extremes: <paramref name="start"/> and <paramref name="stop"/>. If you are in doubt about the <paramref name="index"/> parameter then use the top level index instead.
		/// <para>A range query must specify at least one equality match. Suppose we have two indexes: "level" and "type". Here are some examples of valid ranges:</para>
		/// <list type="bullet">
		///	<item><description>level = 30: [null], [null, false], [null, true], [30, null], [30, null, false] and [30, null, true] </description></item>
		/// <item><description>type = 1: [1] and [1, null]</description></item>
		///	<item><description>level = 20 and type = 1: [20, null, 1] and [20, null, 1, null]</description></item>
		/// </list>
		/// <para>The following queries are *not* valid:</para>
		/// <list type="bullet">
		/// <item><description> level > 20</description></item>
		/// <item><description>type > 1</description></item>
		/// <item><description>level = 30 and type > 1</description></item>
		/// </list>
		/// </summary>
		/// <param name="table">The name of the table with the objects to load</param>
		/// <param name="limit">The maximum number of objects to load</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexPath">The index query defining the index to load from. Loads a range of objects in the database. Any null values in the query is wild cards and matches anything. Example query could be: Name(["David"]) OR for indexes with multiple properties it could be Name and Level ({ "David", 28 }).</param>
		/// <param name="start">An optional value for what the range should start from. An array can be passed to match multiple fields of an index. Set to null if an index should only be queried by equal matches starting from the beginning of that index group.</param>
		/// <param name="stop">An optional value for where the range should stop. An array can be passed to match multiple fields of an index. Set to null if an index should only be queried by equal matches ending at the end of that index group.</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void LoadRange(String table, string index, Object[] indexPath, Object start, Object stop, int limit, Callback<DatabaseObject[]> successCallback) { LoadRange(table, index, indexPath, start, stop, limit, successCallback, null); }


		/// <summary>
		/// Attempts to save an object into the Player.IO backend. Please see the documentation of <see cref="Player.SaveChanges"/> for really good example of how to use this method.
		/// </summary>
		/// <param name="useOptimisticLocks">If this is used then any object in the database that has been changed will be reverted to the original database state. If this flag is true the database will do collision checks before attempting to save the object.</param>
		/// <param name="fullOverwrite">If this is true the entire object will be replaced making all properties in propertydictionary null then set according to this object</param>
		/// <param name="objects">The list of Database objects to save.</param>
		/// <param name="successCallback">The Action to call if the operation succeeds</param>
		public void SaveChanges(Boolean useOptimisticLocks, Boolean fullOverwrite, DatabaseObject[] objects, Callback successCallback) { DoSaveChanges(useOptimisticLocks, fullOverwrite, false, objects, successCallback, null); }

		/// <summary>
		/// Attempts to save an object into the Player.IO backend. Please see the documentation of <see cref="Player.SaveChanges"/> for really good example of how to use this method.
		/// </summary>
		/// <param name="useOptimisticLocks">If this is used then any object in the database that has been changed will be reverted to the original database state. If this flag is true the database will do collision checks before attempting to save the object.</param>
		/// <param name="fullOverwrite">If this is true the entire object will be replaced making all properties in propertydictionary null then set according to this object</param>
		/// <param name="objects">The list of Database objects to save.</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		/// <param name="errorCallback">The Action to call if the operation fails </param>
		public void SaveChanges(Boolean useOptimisticLocks, Boolean fullOverwrite, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback) { DoSaveChanges(useOptimisticLocks, fullOverwrite, false, objects, successCallback, errorCallback); }

		/// <summary>
		/// Internal call to save by calling saveall with an extra createIfMissing param
		/// </summary>
		internal void InternalDoSaveChanges(Boolean useOptimisticLocks, Boolean fullOverwrite, Boolean createIfMissing, DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback) { DoSaveChanges(useOptimisticLocks, fullOverwrite, createIfMissing, objects, successCallback, errorCallback); }

		/// <summary>
		/// This method issues a delete on the key. Please consider carefully before using this method as deletion can not be reverted.
		/// </summary>
		/// <param name="table">The name of the table containing the object to delete</param>
		/// <param name="keys">The keys or key expression identifying the objects to load. Will be null for tables using the Autokey feature</param>
		public void DeleteKeys(String table, params string[] keys) { DeleteKeys(table, keys, null, null); }

		/// <summary>
		/// This method issues a delete on the key. Please consider carefully before using this method as deletion can not be reverted.
		/// </summary>
		/// <param name="table">The name of the table containing the object to delete</param>
		/// <param name="keys">The keys or key expression identifying the objects to load. Will be null for tables using the Autokey feature</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void DeleteKeys(String table, String[] keys, Callback successCallback) { DeleteKeys(table, keys, successCallback, null); }

		/// <summary>
		/// This method issues a delete on the key. Please consider carefully before using this method as deletion can not be reverted.
		/// </summary>
		/// <param name="table">The name of the table with the objects to delete</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexPath">The index query defining the index to delete from. Will delete a range of objects in the database. Any null values in the query is wild cards and matches anything. Example query could be: Name(["David"]) OR for indexes with multiple properties it could be Name and Level ({ "David", 28 }).</param>
		/// <param name="start">An optional value for what the range should start from. An array can be passed to match multiple fields of an index. Set to null if an index should only be queried by equal matches starting from the beginning of that index group.</param>
		/// <param name="stop">An optional value for where the range should stop. An array can be passed to match multiple fields of an index. Set to null if an index should only be queried by equal matches ending at the end of that index group.</param>
		public void DeleteRange(String table, string index, Object[] indexPath, Object start, Object stop) { DeleteRange(table, index, indexPath, start, stop, null); }

		/// <summary>
		/// This method issues a delete on the key. Please consider carefully before using this method as deletion can not be reverted.
		/// </summary>
		/// <param name="table">The name of the table with the objects to delete</param>
		/// <param name="index">The name of the index, or the index expression (ex Name or Name,Level)</param>
		/// <param name="indexPath">The index query defining the index to delete from. Will delete a range of objects in the database. Any null values in the query is wild cards and matches anything. Example query could be: Name(["David"]) OR for indexes with multiple properties it could be Name and Level ({ "David", 28 }).</param>
		/// <param name="start">An optional value for what the range should start from. An array can be passed to match multiple fields of an index. Set to null if an index should only be queried by equal matches starting from the beginning of that index group.</param>
		/// <param name="stop">An optional value for where the range should stop. An array can be passed to match multiple fields of an index. Set to null if an index should only be queried by equal matches ending at the end of that index group.</param>
		/// <param name="successCallback">The Action to call when the operation is done</param>
		public void DeleteRange(String table, string index, Object[] indexPath, Object start, Object stop, Callback successCallback) { DeleteRange(table, index, indexPath, start, stop, successCallback, null); }
	}
}
