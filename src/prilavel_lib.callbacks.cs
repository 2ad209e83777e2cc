namespace ObdeLia
{
    // declare in this class that will be
    // callback function from a client.
    public partial class prilavel_lib
    {

    // define a delegate with the appropriate arguments and return types.
    public delegate int CallbackResponse(int eqid, ref DSHMSG rmsg);

    }
}
