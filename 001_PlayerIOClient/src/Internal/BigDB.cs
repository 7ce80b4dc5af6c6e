/*
 * Implements the client-side database calls by filling in channel request objects whose Convert
 * methods turn each server reply into DatabaseObjectInputChannel instances; loads, creates,
 * deletes and range queries go straight out through CallAsync. Saves instead pass through a FIFO
 * queue: saveChanges snapshots each object's full property tree, queues it under a lock, and
 * startSaves starts queued saves in order while none of their objects is still in flight, folding
 * newer queued states for the same object into the one being started. Execute diffs each snapshot
 * against the object's ServerState so only changed properties and removal markers are sent, then
 * records new versions and the sent state. Done clears the in-flight flags and calls startSaves
 * again, which is what lets the next blocked save begin.
 */
using System;
using System.Collections.Generic;
using System.Threading;

namespace PlayerIOClient.Internal
{
    using Connection = PlayerIOClient.Internal.PlayerIOChannel;
    using Algorithms = PlayerIOClient.Internal.ListConverter;
    using DatabaseValueType = PlayerIOClient.Internal._DBTypeEnum;

    class BigDB : PlayerIOClient.BigDB
    {
        /// <summary>
        /// Shared by every request object built here and by Execute's SaveObjectChanges call.
        /// </summary>
        private Connection channel;
        /// <summary>
        /// Saves not yet started, oldest first; every access is inside lock(queuedSaves) because
        /// startSaves runs both on the caller's thread and from Done in the save reply callbacks.
        /// </summary>
        private LinkedList<BigDBQueuedSave> queuedSaves = new LinkedList<BigDBQueuedSave>();

        public BigDB(Connection channel)
        {
            this.channel = channel;
        }

        /// <summary>
        /// The object handed to successCallback is built from the properties that were sent, plus
        /// the key and version from the reply, not from properties echoed back by the server.
        /// </summary>
        public override void CreateObject(string table, string key, PlayerIOClient.DatabaseObject obj, Callback<PlayerIOClient.DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            createObjects(table, key, obj).CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// Convert reads only the first returned item, matching the single-item request built in
        /// createObjects, and pairs its key and version with the Properties kept from that request.
        /// </summary>
        class CreateObjectResult : Connection.InputBigDBCreateObjects<DatabaseObject>
        {
            public PlayerIOClient.BigDB Owner;
            public string Table;
            public List<Connection.Property> Properties;

            public override DatabaseObject Convert(Connection.OutputBigDBCreateObject output)
            {
                return new DatabaseObjectInputChannel(Owner, Table, output.Objects[0].Key, output.Objects[0].Version, Properties, false);
            }
        }

        /// <summary>
        /// allProps is computed once and shared by the outgoing item and the resulting object, so
        /// both describe the same snapshot of obj.
        /// </summary>
        private CreateObjectResult createObjects(string table, string key, PlayerIOClient.DatabaseObject obj)
        {
            var allProps = getAllProperties(obj);

            return new CreateObjectResult() { 
                Channel = channel, 
                Objects = new List<Connection.InputBigDBCreateObjectItem>(1) { new Connection.InputBigDBCreateObjectItem() { Table = table, Key = key, Properties = allProps } }, 
                Owner = this, 
                Table = table, 
                Properties = allProps
            };
        }

        /// <summary>
        /// Always builds the object for the "PlayerObjects" table and passes true as the last
        /// constructor argument, where every other conversion in this class passes false.
        /// </summary>
        class LoadCurrent : Connection.InputBigDBLoadMyPlayerObject<DatabaseObject>
        {
            public PlayerIOClient.BigDB Owner;

            public override DatabaseObject Convert(Connection.OutputBigDBLoadMyPlayerObject output)
            {
                return new DatabaseObjectInputChannel(Owner, "PlayerObjects", output.ObjectInfo.Key, output.ObjectInfo.Version, output.ObjectInfo.Properties, true);
            }
        }

        public override void LoadMyPlayerObject(Callback<PlayerIOClient.DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            new LoadCurrent() { Channel = channel, Owner = this }.CallAsync(successCallback, errorCallback); 
        }

        /// <summary>
        /// Wraps LoadKeys with a one-key array; the caller gets null unless exactly one object
        /// comes back, and a null successCallback is passed through as null instead of being
        /// wrapped.
        /// </summary>
        public override void Load(string table, string key, Callback<PlayerIOClient.DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            LoadKeys(table, new string[] { key }, successCallback == null ? null : delegate(PlayerIOClient.DatabaseObject[] objs)
            {
                successCallback(objs != null && objs.Length == 1 ? objs[0] : null);
            }, errorCallback);
        }

        /// <summary>
        /// The constructor throws PlayerIOError at once for an empty key array, so LoadKeys reports
        /// that case as an exception to its caller rather than through errorCallback.
        /// </summary>
        class LoadSpecific : Connection.InputBigDBLoad<DatabaseObject[]>
        {
            public PlayerIOClient.BigDB Owner;
            public string Table;
            public string[] Keys;

            public LoadSpecific(BigDB owner, string table, string[] keys)
            {
                if (keys.Length == 0)
                    throw new PlayerIOError(ErrorCode.GeneralError, "You must specify at least one key to load");

                this.Channel = owner.channel;
                this.Owner = owner;
                this.Table = table;
                this.Keys = keys;

                // A single group holding the table and a copy of the keys, so later edits to the
                // caller's array do not change the request.
                ObjectIds = new List<Connection.InputBigDBLoadedObject>(1) { new Connection.InputBigDBLoadedObject() { Table = table, Keys = new List<string>(keys) } };
            }

            /// <summary>
            /// The result has one slot per requested key in request order, with null where the
            /// server returned nothing; for keys ["a","b"] with only "b" found the result is [null,
            /// objB], and a duplicated key fills both slots with separate objects built from the
            /// same returned item.
            /// </summary>
            public override PlayerIOClient.DatabaseObject[] Convert(Connection.OutputBigDBLoad output)
            {
                var res = new DatabaseObject[Keys.Length];

                for (var i = 0; i != Keys.Length; i++)
                {
                    var key = Keys[i];
                    // Find is a linear scan per key, so the cost grows with keys times returned
                    // objects; a null Objects list leaves every slot null.
                    var obj = output.Objects == null ? null : output.Objects.Find(delegate(Connection.ObjectInfo o) { return o.Key == key; });
                    res[i] = obj != null ? new DatabaseObjectInputChannel(Owner, Table, obj.Key, obj.Version, obj.Properties, false) : null;
                }

                return res;
            }
        }

        public override void LoadKeys(string table, string[] keys, Callback<PlayerIOClient.DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            new LoadSpecific(this, table, keys).CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// Takes element 0 of the result without checking its length, so it relies on the
        /// create-or-load reply containing at least one object.
        /// </summary>
        public override void LoadOrCreate(string table, string key, Callback<PlayerIOClient.DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            LoadKeysOrCreate(table, new [] {key}, successCallback == null ? null : delegate(PlayerIOClient.DatabaseObject[] objs)
            {
                successCallback(objs[0]);
            }, errorCallback);
        }

        /// <summary>
        /// Convert returns an empty array when the reply has no objects, otherwise one object per
        /// returned item in reply order; unlike LoadSpecific it does not map results back to the
        /// requested keys.
        /// </summary>
        class MultipleLoadOrCreate : Connection.InputBigDBCreateObjects<DatabaseObject[]>
        {
            public PlayerIOClient.BigDB Owner;
            public string Table;

            public override PlayerIOClient.DatabaseObject[] Convert(Connection.OutputBigDBCreateObject output)
            {
                if (output.Objects == null)
                    return new DatabaseObject[0];
                else
                    return Algorithms.ConvertToArray<Connection.ObjectInfo, DatabaseObject>(output.Objects, delegate(Connection.ObjectInfo obj) { return new DatabaseObjectInputChannel(Owner, Table, obj.Key, obj.Version, obj.Properties, false); });
            }
        }

        /// <summary>
        /// Each item carries only a key and table with no properties, and LoadExisting is set to
        /// true on the create request.
        /// </summary>
        private MultipleLoadOrCreate loadKeysOrCreate(string table, string[] keys)
        {
            return new MultipleLoadOrCreate()
            {
                Owner = this, 
                Channel = channel, 
                LoadExisting = true,
                Table = table,
                Objects = Algorithms.ConvertAll<string, Connection.InputBigDBCreateObjectItem>(keys, delegate(string k)
                {
                    return new Connection.InputBigDBCreateObjectItem() { Key = k, Table = table };
                })
            };
        }

        public override void LoadKeysOrCreate(string table, string[] keys, Callback<PlayerIOClient.DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            loadKeysOrCreate(table, keys).CallAsync(successCallback, errorCallback); 
        }

        /// <summary>
        /// Convert yields null when nothing matched, otherwise only the first returned object,
        /// using the Table value set by LoadSingle.
        /// </summary>
        class LoadSpecific1 : Connection.InputBigDBLoadSpecific<DatabaseObject>
        {
            public PlayerIOClient.BigDB Owner;

            public override DatabaseObject Convert(Connection.OutputBigDBLoadSpecific output)
            {
                if (output.Objects == null)
                    return null;
                else
                    return new DatabaseObjectInputChannel(Owner, Table, output.Objects[0].Key, output.Objects[0].Version, output.Objects[0].Properties, false);
            }
        }

        /// <summary>
        /// Limit is fixed at 1, and index values go through convertIndexValue first, so an
        /// unsupported value type throws here before any request is sent.
        /// </summary>
        public override void LoadSingle(string table, string index, object[] indexValue, Callback<PlayerIOClient.DatabaseObject> successCallback, Callback<PlayerIOError> errorCallback)
        {
            new LoadSpecific1()
            {
                Channel = channel, 
                Owner = this, 
                Table = table, 
                Index = index, 
                IndexValue = convertIndexValue(indexValue), 
                Limit = 1
            }.CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// Convert maps every returned object, in reply order, to a database object in the queried
        /// table.
        /// </summary>
        class Range : Connection.InputBigDBLoadRange<DatabaseObject[]>
        {
            public PlayerIOClient.BigDB Owner;

            public override DatabaseObject[] Convert(Connection.OutputBigDBLoadRange output)
            {
                return Algorithms.ConvertToArray<Connection.ObjectInfo, DatabaseObject>(output.Objects, delegate(Connection.ObjectInfo o) { return new DatabaseObjectInputChannel(Owner, Table, o.Key, o.Version, o.Properties, false); });
            }
        }

        /// <summary>
        /// start and stop are each appended to the same indexPath prefix; indexPath ["x"] with
        /// start 5 and stop 10 gives ["x",5] and ["x",10], while a null start gives just ["x"].
        /// </summary>
        public override void LoadRange(string table, string index, object[] indexPath, object start, object stop, int limit, Callback<PlayerIOClient.DatabaseObject[]> successCallback, Callback<PlayerIOError> errorCallback)
        {
            new Range()
            {
                Owner = this, 
                Channel = channel, 
                Table = table, 
                Index = index, 
                StartIndexValue = makeRange(indexPath, start), 
                StopIndexValue = makeRange(indexPath, stop), 
                Limit = limit
            }.CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// Passes callAsync as true, so the blocking wait at the end of saveChanges is never taken
        /// on this path.
        /// </summary>
        protected override void DoSaveChanges(bool useOptimisticLocks, bool fullOverwrite, bool createIfMissing, PlayerIOClient.DatabaseObject[] objects, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            saveChanges(useOptimisticLocks, fullOverwrite, createIfMissing, objects, true, successCallback, errorCallback);
        }

        /// <summary>
        /// One batched save request; Objects and TargetState are parallel lists read with the same
        /// index, and IsDone with FinalError let a blocking caller wait for the result.
        /// </summary>
        class BigDBQueuedSave
        {
            public BigDB Owner;
            public List<DatabaseObject> Objects;
            public List<Connection.ObjectBag> TargetState;
            public bool FullOverwrite;
            public bool UseOptimisticLocks;
            public bool CreateIfMissing;
            public Callback SuccessCallback;
            public Callback<PlayerIOError> ErrorCallback;
            public ManualResetEvent IsDone = new ManualResetEvent(false);
            public PlayerIOError FinalError;

            /// <summary>
            /// True while any object in this save is flagged as in flight, which is how startSaves
            /// holds back saves that touch an object still being saved.
            /// </summary>
            public bool IsSaving
            {
                get
                {
                    foreach (var o in Objects)
                    {
                        if (getCore(o).IsSaving)
                            return true;
                    }
                    return false;
                }
            }

            /// <summary>
            /// The flag lives on each object's shared core, so it is seen by every queued save
            /// holding the same object.
            /// </summary>
            public void SetSaving(bool value)
            {
                foreach (var o in Objects)
                    getCore(o).IsSaving = value;
            }

            /// <summary>
            /// Clears the in-flight flags before calling startSaves so the next queued save for
            /// these objects is no longer blocked, then signals waiters and runs exactly one of the
            /// callbacks depending on error.
            /// </summary>
            public void Done(PlayerIOError error)
            {
                SetSaving(false);
                Owner.startSaves();
                FinalError = error;
                IsDone.Set();

                if (error == null && SuccessCallback != null)
                {
                    try { SuccessCallback(); }
                    catch { /* Don't let exceptions in the users callbacks kill the whole socket */ }
                }
                else if (error != null && ErrorCallback != null)
                {
                    try { ErrorCallback(error); }
                    catch { /* Don't let exceptions in the users callbacks kill the whole socket */ }
                }
            }

            /// <summary>
            /// Builds one ObjectBag per object that has something to send and skips the request
            /// entirely when none do.
            /// </summary>
            public void Execute()
            {
                var objsToSave = new List<Connection.ObjectBag>();
                // Records which indexes were sent so the versions in the reply, which only cover
                // sent objects, can be matched back to Objects.
                var hasChanged = new bool[TargetState.Count];
                for (var i = 0; i != TargetState.Count; i++)
                {
                    // ServerState is replaced with the sent target after each successful save;
                    // when it is not a property list, the full target is sent instead of a diff.
                    var lastState = getCore(Objects[i]).ServerState as List<Connection.Property>;
                    // A full overwrite always sends the complete property list, since a diff would
                    // leave out properties that are unchanged.
                    var changes = lastState == null || TargetState[i].FullOverwrite ? TargetState[i].Properties : getChanges(lastState, TargetState[i].Properties);
                    // A full overwrite is sent even with an empty property list.
                    if (changes.Count > 0 || TargetState[i].FullOverwrite)
                    {
                        objsToSave.Add(new Connection.ObjectBag() { Properties = changes, FullOverwrite = TargetState[i].FullOverwrite, Key = TargetState[i].Key, Version = TargetState[i].Version, Table = TargetState[i].Table });
                        hasChanged[i] = true;
                    }
                }

                if (objsToSave.Count > 0)
                {
                    // newVersions holds one entry per sent object in send order; with three
                    // objects where only 0 and 2 changed, newVersions[0] goes to object 0 and
                    // newVersions[1] to object 2.
                    Owner.channel.SaveObjectChanges(Connection.MessageTypes.BigDBSaveChanges, objsToSave, CreateIfMissing, delegate(List<string> newVersions)
                    {
                        var j = 0;
                        for (var i = 0; i != Objects.Count; i++)
                        {
                            if (hasChanged[i])
                            {
                                var o = Objects[i];
                                // j only advances for objects that were sent, keeping it in step
                                // with newVersions.
                                setVersion(o, newVersions[j++]);
                                // Stores the full target, not the diff, so the next save diffs
                                // against everything this save sent.
                                getCore(o).ServerState = TargetState[i].Properties;
                            }
                        }
                        Done(null);
                    }, delegate(PlayerIOError error){
                        Done(error);
                    });
                }
                else
                    Done(null);
            }
        }

        /// <summary>
        /// Every object is checked before anything is queued, so one null or unsaved object throws
        /// and none of the batch is saved; properties are snapshotted now, so later edits to an
        /// object are not part of this save.
        /// </summary>
        private void saveChanges(bool useOptimisticLocks, bool fullOverwrite, bool createIfMissing, PlayerIOClient.DatabaseObject[] objects, bool callAsync, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            var queuedSave = new BigDBQueuedSave()
            {
                Owner = this,
                Objects = new List<DatabaseObject>(objects.Length),
                TargetState = new List<Connection.ObjectBag>(objects.Length),
                FullOverwrite = fullOverwrite,
                UseOptimisticLocks = useOptimisticLocks,
                CreateIfMissing = createIfMissing,
                SuccessCallback = successCallback,
                ErrorCallback = errorCallback
            };

            for (var i = 0; i != objects.Length; i++)
            {
                var obj = objects[i];

                // ExistsInDatabase must be true for every object; a null entry is rejected with
                // the same error.
                if (obj == null || !obj.ExistsInDatabase)
                    throw new PlayerIOError(ErrorCode.GeneralError, "You can only save database objects that exists in the database");

                queuedSave.Objects.Add(obj);
                // The version is only captured when optimistic locks are on and is null otherwise.
                queuedSave.TargetState.Add(
                    new Connection.ObjectBag()
                    {
                        Properties = getAllProperties(obj),
                        Key = obj.Key,
                        Version = useOptimisticLocks ? getVersion(obj) : null,
                        Table = obj.Table,
                        FullOverwrite = fullOverwrite
                    });
            }

            // Queue Save
            lock (queuedSaves)
                queuedSaves.AddLast(queuedSave);
            // Called on the caller's thread right after queuing, so this save, and any others now
            // unblocked, may start executing before saveChanges returns.
            startSaves();

            if (!callAsync)
            {
                // Blocks until Done runs for this save, then rethrows the recorded error on the
                // caller's thread.
                queuedSave.IsDone.WaitOne();
                if (queuedSave.FinalError != null)
                    throw queuedSave.FinalError;
            }
        }

        /// <summary>
        /// Walks the queue from the oldest save and stops at the first one whose objects are still
        /// in flight, so no later save overtakes it even when its objects are unrelated; saves
        /// ahead of that point are removed and started.
        /// </summary>
        private void startSaves()
        {
            List<BigDBQueuedSave> saving = null;
            lock (queuedSaves)
            {
                LinkedListNode<BigDBQueuedSave> following = null;
                for (var n = queuedSaves.First; n != null; n = following)
                {
                    var queuedSave = n.Value;
                    // Next is read before Remove(n) below, since removing a node detaches it from
                    // the list.
                    following = n.Next;
                    var canStart = true;
                     
                    // Dont start saves early
                    if (queuedSave.IsSaving)
                    {
                        canStart = false;
                        break;
                    }
                    
                    if (canStart)
                    {
                        // Merge with newer not-yet-saved identical objects
                        for (var i = 0; i != queuedSave.Objects.Count; i++)
                        {
                            // Each later save holding the same object with the same FullOverwrite
                            // and UseOptimisticLocks settings replaces this target, and because
                            // the scan runs forward the newest match wins, including its Version.
                            for (var next = n.Next; next != null; next = next.Next)
                            {
                                var nextInLine = next.Value;
                                for (var j = 0; j < nextInLine.Objects.Count; j++)
                                {
                                    // The later save stays queued; once this one succeeds its diff
                                    // against the updated ServerState is empty for that object
                                    // unless it is a full overwrite.
                                    if (nextInLine.Objects[j] == queuedSave.Objects[i] && nextInLine.FullOverwrite == queuedSave.FullOverwrite && nextInLine.UseOptimisticLocks == queuedSave.UseOptimisticLocks)
                                        queuedSave.TargetState[i] = nextInLine.TargetState[j];
                                }
                            }
                        }
                        // Start save
                        queuedSaves.Remove(n);
                        // Flagged inside the lock, so a later save in this same scan that shares
                        // an object sees it in flight and stops the scan.
                        queuedSave.SetSaving(true);
                        
                        // Start outside lock
                        if (saving == null)
                            saving = new List<BigDBQueuedSave>();
                        saving.Add(queuedSave);
                    }
                }
            }

            // Execute runs outside the lock; completion goes through Done, which calls startSaves
            // again.
            if (saving != null)
            {
                foreach (var queuedSave in saving)
                    queuedSave.Execute();
            }
        }

        /// <summary>
        /// Sends one group with a copy of keys; unlike LoadKeys, an empty key array is not rejected
        /// here.
        /// </summary>
        public override void DeleteKeys(string table, string[] keys, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            new Connection.InputBigDBDeleteKeys()
            {
                Channel = channel, 
                ObjectIds = new List<Connection.InputBigDBLoadedObject>(1) { 
                    new Connection.InputBigDBLoadedObject() 
                    { 
                        Table = table, 
                        Keys = new List<string>(keys) 
                    }
                }
            }.CallAsync(successCallback, errorCallback);
        }

        /// <summary>
        /// Builds the start and stop values the same way LoadRange does, through makeRange.
        /// </summary>
        public override void DeleteRange(string table, string index, object[] indexPath, object start, object stop, Callback successCallback, Callback<PlayerIOError> errorCallback)
        {
            new Connection.InputBigDBDeleteRange()
            {
                Channel = channel, 
                Table = table, 
                Index = index, 
                StartIndexValue = makeRange(indexPath, start), 
                StopIndexValue = makeRange(indexPath, stop)
            }.CallAsync(successCallback, errorCallback);
        }
        
        /// <summary>
        /// Copies indexPath and appends tail only when tail is not null; with both null the result
        /// is an empty list.
        /// </summary>
        private List<Connection.Value> makeRange(object[] indexPath, object tail)
        {
            var v = new object[(indexPath == null ? 0 : indexPath.Length) + (tail == null ? 0 : 1)];
            if (indexPath != null)
                Array.Copy(indexPath, v, indexPath.Length);
            if (tail != null)
                v[v.Length - 1] = tail;
            return convertIndexValue(v);
        }

        /// <summary>
        /// Matches on the exact runtime type, so a type not listed, such as short or byte, throws
        /// InternalError, and a null element fails at GetType.
        /// </summary>
        private List<Connection.Value> convertIndexValue(params object[] values)
        {
            return Algorithms.ConvertAll<object, Connection.Value>(values, delegate(object value)
            {
                // Because of params, an object[] passed by LoadSingle or makeRange is used
                // directly as the values array.
                var type = value.GetType();
                if (type == typeof(string))
                    return new Connection.Value() { Type = Connection.ValueType.String, S = (string)value };
                else if (type == typeof(int))
                    return new Connection.Value() { Type = Connection.ValueType.Int, I = (int)value };
                else if (type == typeof(uint))
                    return new Connection.Value() { Type = Connection.ValueType.UInt, U = (uint)value };
                else if (type == typeof(long))
                    return new Connection.Value() { Type = Connection.ValueType.Long, L = (long)value };
                else if (type == typeof(float))
                    return new Connection.Value() { Type = Connection.ValueType.Float, F = (float)value };
                else if (type == typeof(bool))
                    return new Connection.Value() { Type = Connection.ValueType.Bool, B = (bool)value };
                else if (type == typeof(double))
                    return new Connection.Value() { Type = Connection.ValueType.Double, D = (double)value };
                else if (type == typeof(DateTime))
                    return new Connection.Value() { Type = Connection.ValueType.DateTime, DT = (long)((DateTime)value - new DateTime(1970, 1, 1)).TotalMilliseconds };
                else
                    throw new PlayerIOError(ErrorCode.InternalError, "You cannot use the type " + type.Name + " in an index value");
            });
        }

        /// <summary>
        /// These helpers reach per-object state through _DBBase: the string-keyed core for objects
        /// and the int-keyed core for arrays, whose keys become ArrayItem indexes.
        /// </summary>
        private static string getVersion(PlayerIOClient.DatabaseObject obj)
        {
            return _DBBase<string>.GetVersion(obj);
        }

        private static void setVersion(DatabaseObject obj, string newVersion)
        {
            _DBBase<string>.SetVersion(obj, newVersion);
        }

        private static _DBBase<string> getCore(DatabaseObject obj)
        {
            return _DBBase<string>.GetCore(obj);
        }

        private static _DBBase<int> getCore(PlayerIOClient.DatabaseArray arr)
        {
            return _DBBase<int>.GetCore(arr);
        }

        /// <summary>
        /// Serializes an item's properties the same way database objects are serialized for saving.
        /// </summary>
        internal static List<Connection.Property> GetProperties(BuyItemInfo item)
        {
            return getAllProperties(_DBBase<string>.GetCore(item));
        }

        #region Find Changes

        /// <summary>
        /// Returns changed or new properties whole, nested objects and arrays as recursive diffs,
        /// and removed keys as a Property with only Key set; current {a:1,b:"x"} and target
        /// {a:2,c:true} give [a:2, c:true, b with no value].
        /// </summary>
        private static List<Connection.Property> getChanges(List<Connection.Property> current, List<Connection.Property> target)
        {
            // Scan through all target and see if they are changed
            var res = new List<Connection.Property>();
            foreach (var t in target)
            {
                Connection.Value cur = null;
                if (current != null)
                {
                    foreach (var c in current)
                    {
                        if (c.Key == t.Key)
                        {
                            cur = c.Value;
                            break;
                        }
                    }
                }

                // A property that is new, or whose type changed, is sent with its full value.
                if (cur == null || cur.Type != t.Value.Type)
                    res.Add(t);
                else
                {
                    switch (t.Value.Type)
                    {
                        case Connection.ValueType.Obj:
                            // Nested objects are always added, even when their own diff is empty,
                            // so any target holding an object or array makes Execute send a
                            // request.
                            var childState = cur != null && cur.Type == Connection.ValueType.Obj ? getChanges(cur.O, t.Value.O) : t.Value.O;
                            res.Add(new Connection.Property() { Key = t.Key, Value = new Connection.Value() { Type = Connection.ValueType.Obj, O = childState } });
                            break;
                        case Connection.ValueType.Array:
                            var childArray = cur != null && cur.Type == Connection.ValueType.Array ? getChanges(cur.A, t.Value.A) : t.Value.A;
                            res.Add(new Connection.Property() { Key = t.Key, Value = new Connection.Value() { Type = Connection.ValueType.Array, A = childArray } });
                            break;
                        case Connection.ValueType.String:
                            if (cur.S != t.Value.S)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Int:
                            if (cur.I != t.Value.I)
                                res.Add(t);
                            break;
                        case Connection.ValueType.UInt:
                            if (cur.U != t.Value.U)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Long:
                            if (cur.L != t.Value.L)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Bool:
                            if (cur.B != t.Value.B)
                                res.Add(t);
                            break;
                        // Uses != on floats and doubles, so a NaN compares unequal to itself and
                        // is sent on every save.
                        case Connection.ValueType.Float:
                            if (cur.F != t.Value.F)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Double:
                            if (cur.D != t.Value.D)
                                res.Add(t);
                            break;
                        case Connection.ValueType.ByteArray:
                            if (!equal(cur.Bytes, t.Value.Bytes))
                                res.Add(t);
                            break;
                        case Connection.ValueType.DateTime:
                            if (cur.DT != t.Value.DT)
                                res.Add(t);
                            break;
                    }
                }
            }

            // Scan through all current and see which have been removed
            if (current != null)
            {
                // Removal scan: each current key missing from target is sent as a key-only entry;
                // both scans are quadratic in the number of properties.
                foreach (var c in current)
                {
                    var exists = false;
                    foreach (var t in target)
                    {
                        if (c.Key == t.Key)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                        res.Add(new Connection.Property() { Key = c.Key });
                }
            }

            return res;
        }

        /// <summary>
        /// Same diff as the property version but keyed by array Index, with removed indexes sent as
        /// index-only items.
        /// </summary>
        private static List<Connection.ArrayItem> getChanges(List<Connection.ArrayItem> current, List<Connection.ArrayItem> target)
        {
            // Scan through all target and see if they are changed
            var res = new List<Connection.ArrayItem>();
            foreach (var t in target)
            {
                Connection.Value cur = null;
                if (current != null)
                {
                    foreach (var c in current)
                    {
                        if (c.Index == t.Index)
                        {
                            cur = c.Value;
                            break;
                        }
                    }
                }

                if (cur == null || cur.Type != t.Value.Type)
                    res.Add(t);
                else
                {
                    switch (t.Value.Type)
                    {
                        case Connection.ValueType.Obj:
                            var childState = cur != null && cur.Type == Connection.ValueType.Obj ? getChanges(cur.O, t.Value.O) : t.Value.O;
                            res.Add(new Connection.ArrayItem() { Index = t.Index, Value = new Connection.Value() { Type = Connection.ValueType.Obj, O = childState } });
                            break;
                        case Connection.ValueType.Array:
                            var childArray = cur != null && cur.Type == Connection.ValueType.Array ? getChanges(cur.A, t.Value.A) : t.Value.A;
                            res.Add(new Connection.ArrayItem() { Index = t.Index, Value = new Connection.Value() { Type = Connection.ValueType.Array, A = childArray } });
                            break;
                        case Connection.ValueType.String:
                            if (cur.S != t.Value.S)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Int:
                            if (cur.I != t.Value.I)
                                res.Add(t);
                            break;
                        case Connection.ValueType.UInt:
                            if (cur.U != t.Value.U)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Long:
                            if (cur.L != t.Value.L)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Bool:
                            if (cur.B != t.Value.B)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Float:
                            if (cur.F != t.Value.F)
                                res.Add(t);
                            break;
                        case Connection.ValueType.Double:
                            if (cur.D != t.Value.D)
                                res.Add(t);
                            break;
                        case Connection.ValueType.ByteArray:
                            if (!equal(cur.Bytes, t.Value.Bytes))
                                res.Add(t);
                            break;
                        case Connection.ValueType.DateTime:
                            if (cur.DT != t.Value.DT)
                                res.Add(t);
                            break;
                    }
                }
            }

            // Scan through all current and see which have been removed
            if (current != null)
            {
                foreach (var c in current)
                {
                    var exists = false;
                    foreach (var t in target)
                    {
                        if (c.Index == t.Index)
                        {
                            exists = true;
                            break;
                        }
                    }

                    if (!exists)
                        res.Add(new Connection.ArrayItem() { Index = c.Index });
                }
            }

            return res;
        }

        /// <summary>
        /// Treats two nulls as equal, a single null as unequal, and otherwise compares length and
        /// then each byte.
        /// </summary>
        private static bool equal(byte[] a, byte[] b)
        {
            if (a == null && b == null) 
                return true;
            if (a == null && b != null || b == null && a != null) 
                return false;
            if (a.Length != b.Length) 
                return false;
            for (var i = 0; i != a.Length; i++)
            {
                if (a[i] != b[i])
                    return false;
            }
            return true;
        }

        #endregion

        #region Find All Properties

        /// <summary>
        /// Builds a full snapshot of an object's properties, recursing through the cores of nested
        /// objects and arrays.
        /// </summary>
        private static List<Connection.Property> getAllProperties(PlayerIOClient.DatabaseObject obj)
        {
            return getAllProperties(_DBBase<string>.GetCore(obj));
        }

        /// <summary>
        /// Obj and Array values are expanded here through their own cores; every other type goes
        /// through getValue.
        /// </summary>
        private static List<Connection.Property> getAllProperties(_DBBase<string> core)
        {
            var list = new List<Connection.Property>();
            foreach (var v in core.Values)
            {
                switch (v.Value.Type)
                {
                    case DatabaseValueType.Obj:
                        list.Add(new Connection.Property() { Key = v.Key, Value = new Connection.Value() { Type = Connection.ValueType.Obj, O = getAllProperties(getCore(v.Value.GetObject())) } });
                        break;
                    case DatabaseValueType.Array:
                        list.Add(new Connection.Property() { Key = v.Key, Value = new Connection.Value() { Type = Connection.ValueType.Array, A = getAllProperties(getCore(v.Value.GetArray())) } });
                        break;
                    default:
                        list.Add(new Connection.Property() { Key = v.Key, Value = getValue(v.Value) });
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// Same snapshot for an array core, emitting ArrayItems whose Index comes from the core's
        /// int keys.
        /// </summary>
        private static List<Connection.ArrayItem> getAllProperties(_DBBase<int> core)
        {
            var list = new List<Connection.ArrayItem>();
            foreach (var v in core.Values)
            {
                switch (v.Value.Type)
                {
                    case DatabaseValueType.Obj:
                        list.Add(new Connection.ArrayItem() { Index = v.Key, Value = new Connection.Value() { Type = Connection.ValueType.Obj, O = getAllProperties(getCore(v.Value.GetObject())) } });
                        break;
                    case DatabaseValueType.Array:
                        list.Add(new Connection.ArrayItem() { Index = v.Key, Value = new Connection.Value() { Type = Connection.ValueType.Array, A = getAllProperties(getCore(v.Value.GetArray())) } });
                        break;
                    default:
                        list.Add(new Connection.ArrayItem() { Index = v.Key, Value = getValue(v.Value) });
                        break;
                }
            }
            return list;
        }

        /// <summary>
        /// Converts one value to its wire form; an unknown value type throws.
        /// </summary>
        private static Connection.Value getValue(DatabaseValue value)
        {
            switch (value.Type)
            {
                case DatabaseValueType.String: 
                    return new Connection.Value() { Type = Connection.ValueType.String, S = value.GetString() };
                case DatabaseValueType.Int: 
                    return new Connection.Value() { Type = Connection.ValueType.Int, I = value.GetInt() };
                case DatabaseValueType.UInt: 
                    return new Connection.Value() { Type = Connection.ValueType.UInt, U = value.GetUInt() };
                case DatabaseValueType.Long: 
                    return new Connection.Value() { Type = Connection.ValueType.Long, L = value.GetLong() };
                case DatabaseValueType.Bool: 
                    return new Connection.Value() { Type = Connection.ValueType.Bool, B = value.GetBool() }; 
                case DatabaseValueType.Float: 
                    return new Connection.Value() { Type = Connection.ValueType.Float, F = value.GetFloat() };
                case DatabaseValueType.Double:
                    return new Connection.Value() { Type = Connection.ValueType.Double, D = value.GetDouble() };
                case DatabaseValueType.ByteArray:
                    // The byte array is cloned so that later changes to the object's bytes cannot
                    // alter a snapshot already queued or stored as ServerState.
                    var source = value.GetBytes();
                    var clone = new byte[source.Length];
                    Array.Copy(source, clone, source.Length);
                    return new Connection.Value() { Type = Connection.ValueType.ByteArray, Bytes = clone };
                case DatabaseValueType.DateTime:
                    // Uses the same millisecond encoding as convertIndexValue, so stored dates and
                    // index values compare on one scale.
                    return new Connection.Value() { Type = Connection.ValueType.DateTime, DT = (long)(value.GetDateTime() - new DateTime(1970, 1, 1)).TotalMilliseconds };
                case DatabaseValueType.Obj:
                    // Nested objects and arrays are converted child by child through getValue,
                    // producing the same shape as getAllProperties.
                    var objects = getCore(value.GetObject()).Values;
                    var res1 = new List<Connection.Property>(objects.Count);
                    foreach (var v in objects)
                        res1.Add(new Connection.Property() { Key = v.Key, Value = getValue(v.Value) });
                    return new Connection.Value() { Type = Connection.ValueType.Obj, O = res1 };
                case DatabaseValueType.Array:
                    var arr = getCore(value.GetArray()).Values;
                    var res2 = new List<Connection.ArrayItem>(arr.Count);
                    foreach (var v in arr)
                        res2.Add(new Connection.ArrayItem() { Index = v.Key, Value = getValue(v.Value) });
                    return new Connection.Value() { Type = Connection.ValueType.Array, A = res2 };
                default:
                    throw new Exception("Unexpected DbValueType:" + value.Type);
            }
        }

        #endregion
    }
}
