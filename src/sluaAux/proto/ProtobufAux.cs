/*
 * Contracts for protobuf field values: a factory makes a value for a field modifier, and a value
 * holds one item or repeated children.
 */
namespace sluaAux.proto
{
    internal interface IValueFactory
	{
		IFieldValue createValue( EFieldModifier modifier );
	}
    public enum EFieldModifier
    {
        /// <summary>
        /// Being 0, none is the default EFieldModifier value.
        /// </summary>
        none= 0,
        required = 1 ,
        optional = 2 ,
        repeated = 3 ,
    }
    public interface IFieldValue 
    {
        object valueL { set; get; }
		object defaultValue();
		void addChild( object child );          // repeated
		int count();                            // repeated
        object this[int idx]{ get; }             // repeated
    }
} /* proto */
