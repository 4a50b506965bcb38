// The Kennzahlen and NOS mappers import ElvoNex.Tools without using a type of it; declared so
// that the using directives resolve until the tool types are in the build.
namespace ElvoNex.Tools { }
