namespace NodeInspector.Editor
{
    /// <summary>
    /// All joint types are stored here.
    /// </summary>
    public enum JointType
    {
        /// <summary>
        /// This joint hasn't a joint type
        /// </summary>
        Nan,


        /// <summary>
        /// In: One port can be connect to one port.
        /// </summary>
        OneToOne_IN,

        /// <summary>
        /// In: One port can be connect to one or more another ports.
        /// </summary>
        OneToMany_IN,

        /// <summary>
        /// In: More ports can be connected to same port.
        /// </summary>
        ManyToOne_IN,

        /// <summary>
        /// OUT: One port can be connect to one port.
        /// </summary>
        OneToOne_OUT,

        /// <summary>
        /// OUT: One port can be connect to one or more another ports.
        /// </summary>
        OneToMany_OUT,

        /// <summary>
        /// OUT: More ports can be connected to same port.
        /// </summary>
        ManyToOne_Out,

        /// <summary>
        /// IN: Work like, many to many.
        /// </summary>
        ManyToMany_IN,

        /// <summary>
        /// OUT: Work like, many to many.
        /// </summary>
        ManyToMany_OUT,

        /// <summary>
        /// OUT: Not create connector.
        /// </summary>
        OneWay_OUT,
        
        /// <summary>
        /// IN: Not create connector.
        /// </summary>
        OneWay_IN
    }
}
