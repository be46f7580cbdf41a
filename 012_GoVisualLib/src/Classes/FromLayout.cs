namespace GoVisualLib.Classes {
	/// <summary>
	/// For layout1, layout2 and common layout command.
	/// </summary>
	public enum FromLayout {
		/// <summary>
        /// layout 1;
        /// </summary>
		layout1,
        /// <summary>
        /// common layout.
        /// </summary>
		common,
        /// <summary>
        /// layout 2
        /// </summary>
		layout2
	}//end FromLayout

}//end namespace Classes
