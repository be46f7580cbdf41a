/*
 * Base kinds of value a type definition can have; BOBaseTypeInfo maps each one, by position, to a
 * CLR type.
 */
using System;
using System.Collections.Generic;

namespace Com.Sydevan.GET.BusinessLayer.Dictionary {
    public enum BOBaseTypeEnum {
	Integer,
	Float,
	Boolean, 
	Enum,
	String,
	DateTime,
	Money,
	Dimension,
	Vector,
	Table,
	XML,
    }
}
